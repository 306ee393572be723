using UnityEngine;

public class Resolution : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Runs in Awake, so fullscreen 1280x768 is set before any Start method.
		Screen.SetResolution (1280, 768, true);
	}
}
