/*
 * Coin obstacle that the player picks up on contact. Reset makes it fully opaque and its collider
 * active, and pickup flies it toward a point set from the camera while it fades. When the fade
 * ends, the coin returns to the pool, one coin is added through SoomlaHelper and the money icon
 * pulses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoneyObstacle : DynamicObstacle
{
	private Collider2D meCollider;

	public override void Reset()
	{
		base.Reset();
		if (this.meCollider == null)
		{
			this.meCollider = base.GetComponent<CircleCollider2D>();
		}
		this.meCollider.enabled = true;
		base.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
	}

	protected override void OnTrigger(Collider2D other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			this.Animation();
			base.SendMessage("PlaySFX");
		}
	}

	protected override void OnCollision(Collision2D other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			this.Animation();
			base.SendMessage("PlaySFX");
		}
	}

	private void Animation()
	{
		// Turning the collider off first keeps a second contact from collecting the same coin
		// again.
		this.meCollider.enabled = false;
		CameraController cameraController = UnityEngine.Object.FindObjectOfType<CameraController>();
		Vector3 target = new Vector3(ScreenUtil.X, cameraController.transform.position.y - ScreenUtil.Y, 0f);
		GoTweenFlow goTweenFlow = new GoTweenFlow();
		// The move runs from 0 to 1 second, while the fade runs from 0.4 to 0.8 seconds, so the
		// coin is removed before the move ends.
		goTweenFlow.insert(0f, Go.to(base.transform, 1f, new GoTweenConfig().position(target, false).setEaseType(GoEaseType.BackIn))).insert(0.4f, Go.to(base.GetComponent<tk2dSprite>(), 0.4f, new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, 0f), false).onComplete(new Action<AbstractGoTween>(this.CompleteAnimation))));
		goTweenFlow.restart(true);
		goTweenFlow.autoRemoveOnComplete = true;
	}

	private void CompleteAnimation(AbstractGoTween tween)
	{
		this.Remove();
		// Adds one to the stored balance; the on-screen count catches up only when the icon pulse
		// finishes.
		SoomlaHelper.UpdateMoney(1, true);
		UIInGameController.AddMoney();
	}
}
