using UnityEngine;

/// <summary>
/// The worm's shock shakes the character.
/// </summary>
public class AnimationAmperage : AnimationDeath
{
	public void Play(PlayerController player, WormObstacle worm)
	{
		Run(player, new GoTweenConfig().position(new Vector3(0.25f, 0f, 0f), true).setIterations(6, GoLoopType.PingPong), 0.1f);
	}
}
