/*
 * On wake, sets the global shadow distance to the inspector value, 2000 by default.
 */
using UnityEngine;

public class ShadowDistance : MonoBehaviour {

	public float shadowDistance = 2000.0f;

	void Awake () {
		QualitySettings.shadowDistance = shadowDistance;
	}

}
