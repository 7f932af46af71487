/*
 * Ghost obstacle that shows a random face and hair each time it is reset, then drifts upward once
 * first seen at a speed equal to the rolled seed. Touching the living player sends DeadSeq to
 * every component on this object, which plays the ghost death animation, marks the player dead and
 * plays the sound effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GhostObstacle : DynamicObstacle
{
	public int[] faces;

	public int[] hairs;

	public tk2dSprite face;

	public tk2dSprite hair;

	private Collider2D collider;

	private float flowSpeed;

	public override void Reset()
	{
		base.Reset();
		if (this.collider == null)
		{
			this.collider = base.GetComponent<Collider2D>();
		}
		this.collider.enabled = true;
		this.flowSpeed = this.seed;
		int faceIndex = UnityEngine.Random.Range(0, this.faces.Length);
		// A roll of 0 hides the face, so entry 0 of faces is never drawn; with an empty array the
		// roll is also 0 and the face stays hidden.
		if (faceIndex > 0)
		{
			this.face.gameObject.SetActive(true);
			this.face.SetSprite(this.faces[faceIndex]);
		}
		else
		{
			this.face.gameObject.SetActive(false);
		}
		int hairIndex = UnityEngine.Random.Range(0, this.hairs.Length);
		if (hairIndex > 0)
		{
			this.hair.gameObject.SetActive(true);
			this.hair.SetSprite(this.hairs[hairIndex]);
		}
		else
		{
			this.hair.gameObject.SetActive(false);
		}
	}

	protected override void OnUpdate()
	{
		if (!this.isVisible)
		{
			return;
		}
		// Moves flowSpeed units per second along the object's own up axis, for example 3 units per
		// second with a seed of 3.
		base.transform.Translate(Vector3.up * Time.deltaTime * this.flowSpeed);
		if (base.transform.position.y > this.limit.Up)
		{
			this.Remove();
		}
	}

	protected override void OnCollision(Collision2D other)
	{
		// SendMessage rather than a direct call, so other components on this object that define
		// DeadSeq also run.
		base.SendMessage("DeadSeq");
	}

	protected override void OnTrigger(Collider2D other)
	{
		base.SendMessage("DeadSeq");
	}

	private void DeadSeq()
	{
		new GameObject().AddComponent<AnimationGhost>().Play(UnityEngine.Object.FindObjectOfType<PlayerController>(), this);
		MainController.SetDead();
		base.SendMessage("PlaySFX");
	}
}
