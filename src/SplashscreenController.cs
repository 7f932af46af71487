using UnityEngine;

public class SplashscreenController : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		// Moves straight to the Menu scene on the first frame; that scene has to be in the build
		// settings for the load to work.
		Application.LoadLevel("Menu");
	}
}
