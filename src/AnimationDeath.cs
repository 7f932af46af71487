using System;
using UnityEngine;

/// <summary>
/// A death animation made on a new object. After its tween: the death screenshot, the game over
/// window, and the object goes.
/// </summary>
public abstract class AnimationDeath : MonoBehaviour
{
	protected PlayerController player;

	protected void Run(PlayerController player, GoTweenConfig config, float duration)
	{
		this.player = player;
		Go.to(player.transform, duration, config.onComplete(new Action<AbstractGoTween>(End)));
	}

	private void End(AbstractGoTween tween)
	{
		ScreenshotController.Take(player.transform.position);
		InGameMenuController.Show("UIGameOver");
		Destroy(gameObject);
	}
}
