/*
 * Turns a reel around the z axis toward the Prize position, moving current by Speed units per
 * second.
 */
using UnityEngine;

public class MachineLine : MonoBehaviour {
	
	public int Quanity = 5;
	public float Speed = 4f;
	
	[HideInInspector]	public float current;
	
	int _prize;
	public int Prize{
		get{return _prize;}
		set{ 
			_prize = value;
			// Wraps current back into one turn, so 7 becomes 2 when Quanity is 5, and the reel
			// doesn't unwind full turns.
			current = current % Quanity;
		}
	}
	
	public bool IsRunning{ get {return current != Prize;} }

	void Start () {
		current = 0;
	}
	
	void UpdatePosition(){
		// Each unit is 360 / Quanity degrees, which is 72 degrees for 5.
		transform.eulerAngles = new Vector3(current*360/Quanity,0, 90);
	}
	
	void Update () {
		if (IsRunning) {
			// Snaps to Prize when the next step would overshoot it.
			if (Mathf.Abs(Prize-current) < Speed * Time.deltaTime ) {
				current = Prize;
			} else
				current += Time.deltaTime * Speed * Mathf.Sign(Prize-current);
			UpdatePosition();
		}
	}

}
