/*
 * On wake, loads the _Preload scene unless an object named _app already exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToPreload : MonoBehaviour {

	
	void Awake() {
		if (GameObject.Find("_app") == null) {
			SceneManager.LoadScene("_Preload");
		}
	}
}
