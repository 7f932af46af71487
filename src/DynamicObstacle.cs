/*
 * Base class for obstacles that are handed out repeatedly. Start fetches the LimitBlock singleton
 * and runs Initialization, which calls Reset to roll a new seed and re-activate the object. Update
 * forwards to OnUpdate only while the game is not paused, and visibility callbacks set isVisible
 * or call Remove. Remove moves the object under the ObstaclePool and deactivates it. Contacts
 * reach OnCollision and OnTrigger only for objects tagged Player while the player is alive, so
 * subclasses need no such check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicObstacle : MonoBehaviour
{
	public float seed;

	public bool isVisible;

	public Vector2 range;

	protected LimitBlock limit;

	private void Awake()
	{
		// A zero upper bound would make every roll in Reset come out near range.x, so 5 is used in
		// its place.
		if (this.range.y == 0f)
		{
			this.range.y = 5f;
		}
	}

	private void Start()
	{
		this.limit = LimitBlock.GetInstance();
		this.Initialization();
	}

	protected virtual void Initialization()
	{
		this.Reset();
	}

	public virtual void Remove()
	{
		base.transform.parent = UnityEngine.Object.FindObjectOfType<ObstaclePool>().transform;
		if (base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(false);
		}
	}

	public virtual void Reset()
	{
		// The float overload includes both ends, so range (2, 5) gives a seed anywhere from 2 to
		// 5.
		this.seed = UnityEngine.Random.Range(this.range.x, this.range.y);
		base.gameObject.SetActive(true);
		this.isVisible = false;
	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnVisible()
	{
		this.isVisible = true;
	}

	protected virtual void OnInvisible()
	{
		// Only objects that have scrolled above the upper limit are recycled, so one still below
		// the screen that has not yet been seen stays active.
		if (base.transform.position.y > this.limit.Up)
		{
			this.Remove();
		}
	}

	protected virtual void OnCollision(Collision2D other)
	{
	}

	protected virtual void OnTrigger(Collider2D other)
	{
	}

	private void Update()
	{
		if (!MainController.isPause)
		{
			this.OnUpdate();
		}
	}

	private void OnBecameVisible()
	{
		this.OnVisible();
	}

	private void OnBecameInvisible()
	{
		this.OnInvisible();
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (!MainController.isDead && other.transform.tag == "Player")
		{
			this.OnCollision(other);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!MainController.isDead && other.transform.tag == "Player")
		{
			this.OnTrigger(other);
		}
	}
}
