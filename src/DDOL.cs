using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Put this on objects that must persist when later scenes load.
/// </summary>
public class DDOL : MonoBehaviour {
	void Awake() {
        // Keep this essential object for the duration of the game
        DontDestroyOnLoad(gameObject);
    }
}
