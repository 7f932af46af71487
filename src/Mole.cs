/*
 * Moves a mole sideways, opposite to the sign of its side, accelerating from rest and counting
 * down the distance left. Its owner sets side, speed and distance, then calls Refresh each frame
 * until IsDone.
 */
using UnityEngine;

public class Mole : MonoBehaviour
{
	private Transform t;

	private float side;

	private float speed;

	private float currentSpeed;

	private float distance;

	public void SetSide(float side)
	{
		this.side = side;
		base.transform.localScale = new Vector3(side, 1f, 1f);
	}

	public void SetSpeed(float speed)
	{
		this.speed = speed;
		this.currentSpeed = 0f;
	}

	public void SetDistance(float distance)
	{
		this.distance = distance;
	}

	public float GetDistance()
	{
		return this.distance;
	}

	private void Start()
	{
		this.t = base.GetComponent<Transform>();
	}

	public void Refresh()
	{
		// Each call adds a twentieth of the target speed, so the mole reaches full speed after
		// about 20 refreshes.
		if (this.currentSpeed < this.speed)
		{
			this.currentSpeed += this.speed / 20f;
		}
		this.t.position += new Vector3(-this.side, 0f, 0f) * this.currentSpeed * Time.deltaTime;
		this.distance -= this.currentSpeed * Time.deltaTime;
	}

	public bool IsDone()
	{
		// The mole counts as done 2 units past the set distance, not exactly at it.
		return this.distance < -2f;
	}
}
