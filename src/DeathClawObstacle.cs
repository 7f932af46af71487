/*
 * Kills the player on contact through either a trigger or a solid collision, but only while
 * MainController.isDead is false. Awake turns the collider into a trigger, adds Restartable and
 * caches the collider, and DeadSeq switches the collider off again until Restart re-enables it.
 */
using System;
using UnityEngine;

public class DeathClawObstacle : MonoBehaviour
{
	private BoxCollider2D collider;

	private void Awake()
	{
		base.gameObject.layer = 9;
		base.GetComponent<BoxCollider2D>().isTrigger = true;
		base.gameObject.AddComponent<Restartable>();
		this.collider = base.GetComponent<BoxCollider2D>();
	}

	public void Restart()
	{
		this.collider.enabled = true;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Player") && !MainController.isDead)
		{
			this.DeadSeq();
		}
	}

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.CompareTag("Player") && !MainController.isDead)
		{
			this.DeadSeq();
		}
	}

	private void DeadSeq()
	{
		// Turning the collider off first keeps a second contact from starting the kill sequence
		// again during the same life.
		this.collider.enabled = false;
		new GameObject().AddComponent<AnimationClaw>().Play(UnityEngine.Object.FindObjectOfType<PlayerController>());
		MainController.SetDead();
		base.SendMessage("PlaySFX");
	}
}
