/*
 * Scene-wide singleton that sets the vertical bounds obstacles work to, from the screen width and
 * the earth sprite. Awake registers the instance and computes limit, scale and multiplier; Up and
 * Down are world heights around this object, while Spawn is a plain offset of minus limit.
 */
using System;
using UnityEngine;

public class LimitBlock : MonoBehaviour
{
	private Transform transform;

	public float limit;

	public float scale;

	private float multiplier = 1.25f;

	private static LimitBlock instance;

	public float Up
	{
		get
		{
			// With screen width 10 and multiplier 1.25, limit is 20, Up is y+25 and Down is y-20.
			return this.transform.position.y + this.limit * this.multiplier;
		}
	}

	public float Down
	{
		get
		{
			return this.transform.position.y - this.limit;
		}
	}

	public float Spawn
	{
		get
		{
			return -this.limit;
		}
	}

	public float Scale
	{
		get
		{
			return this.scale;
		}
	}

	public float Multiplier
	{
		get
		{
			return this.multiplier;
		}
	}

	private void Awake()
	{
		if (LimitBlock.instance != null)
		{
			// A second LimitBlock stops Awake here, so the first instance stays the one that
			// GetInstance returns.
			throw new Exception("To much limit blocks!");
		}
		LimitBlock.instance = this;
		this.transform = base.GetComponent<Transform>();
		Vector2 size = ScreenUtil.Screen.size;
		Bounds bounds = UnityEngine.Object.FindObjectOfType<EarthPrefab>().Get().GetComponent<SpriteRenderer>().sprite.bounds;
		// Screens narrower than two to three, such as 6 by 10 at a ratio of 0.6, push Up further,
		// to y plus 1.5 times limit.
		if (size.x / size.y < 0.6666f)
		{
			this.multiplier = 1.5f;
		}
		// With a screen width of 10 and a sprite 5 wide, scale is 4.
		this.scale = size.x / bounds.size.x * 2f;
		this.limit = size.x * 2f;
	}

	private void OnDrawGizmos()
	{
		if (this.transform != null)
		{
			Debug.DrawLine(Vector3.zero + this.transform.position, new Vector3(0f, this.Up, 0f), Color.yellow);
			Debug.DrawLine(Vector3.zero + this.transform.position + new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f) + this.transform.position, Color.white);
			Debug.DrawLine(Vector3.zero + this.transform.position, new Vector3(0f, this.Down, 0f), Color.blue);
		}
	}

	public static LimitBlock GetInstance()
	{
		return LimitBlock.instance;
	}
}
