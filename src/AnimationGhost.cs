using UnityEngine;

/// <summary>
/// The ghost draws the character into itself.
/// </summary>
public class AnimationGhost : AnimationDeath
{
	public void Play(PlayerController player, GhostObstacle ghost)
	{
		Run(player, new GoTweenConfig().position(ghost.transform.position).setEaseType(GoEaseType.SineInOut), 0.75f);
	}
}
