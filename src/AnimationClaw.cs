using UnityEngine;

/// <summary>
/// The claw pulls the character up.
/// </summary>
public class AnimationClaw : AnimationDeath
{
	public void Play(PlayerController player)
	{
		Run(player, new GoTweenConfig().position(new Vector3(0f, 1.5f, 0f), true).setEaseType(GoEaseType.BackIn), 0.75f);
	}
}
