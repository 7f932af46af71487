using UnityEngine;

/// <summary>
/// Empty component, holds no logic.
/// </summary>
public class GUIErrorMessageText : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
