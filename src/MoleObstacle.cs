/*
 * Mole obstacle that crosses the screen from a random side, shrinking a tunnel wall behind it and
 * playing dust particles while it moves below the lower limit. Reset places the mole and the wall,
 * OnUpdate advances the mole and returns everything to the pool once it is done.
 */
using System;
using UnityEngine;

public class MoleObstacle : DynamicObstacle
{
	[Range(0f, 1f)]
	public float speedInUnderground;

	private Mole mole;

	private MoleWall wall;

	private float length;

	private ParticleSystem particle;

	private void Awake()
	{
		this.particle = base.GetComponentInChildren<ParticleSystem>();
	}

	public override void Reset()
	{
		base.Reset();
		// The int roll gives -1 or 0, and Mathf.Sign maps 0 to 1, so side is -1 or 1.
		float side = Mathf.Sign(UnityEngine.Random.Range(-1, 1));
		this.length = Mathf.Abs(ScreenUtil.Width);
		base.transform.position = new Vector3(0f, base.transform.position.y, 0f);
		this.mole = base.GetComponentInChildren<Mole>();
		this.mole.SetSide(side);
		this.mole.SetDistance(this.length * 2f);
		this.mole.SetSpeed(this.seed);
		this.mole.gameObject.transform.localPosition = new Vector3(this.length * side, 0f, 0f);
		this.wall = base.GetComponentInChildren<MoleWall>();
		this.wall.Reset();
		// With a width of 8 and side 1, the mole starts at x 8, travels 16 units left, and the
		// wall sits at x -9.25.
		this.wall.gameObject.transform.localPosition = new Vector3(-side * this.length + 1.25f * -side, 0f, 0f);
		this.wall.gameObject.transform.localScale = new Vector3(side, 1f, 1f);
	}

	public override void Remove()
	{
		this.particle.Pause();
		base.Remove();
	}

	protected override void OnUpdate()
	{
		if (this.mole.IsDone())
		{
			this.Remove();
		}
		else
		{
			if (MainController.isPause)
			{
				return;
			}
			if (base.limit.Down < this.mole.transform.position.y)
			{
				this.mole.Refresh();
				// The fraction falls from 1 to 0 as the mole crosses, and the MoleWall setter
				// clamps negative values to 0.
				this.wall.Length = this.mole.GetDistance() / (this.length * 2f);
				if (!this.particle.isPlaying)
				{
					this.particle.Play();
				}
			}
		}
	}
}
