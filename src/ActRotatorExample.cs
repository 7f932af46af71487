using UnityEngine;

public class ActRotatorExample : MonoBehaviour {
	[Range(1.0f, 100f)]
	public float speed = 5;

	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so speed is degrees per second about Y. At 5, one full turn takes
		// 72 seconds.
		transform.Rotate(0,speed * Time.deltaTime,0);
	}
}
