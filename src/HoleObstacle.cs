/*
 * One-shot obstacle that, on its first unpaused frame, digs a randomly chosen hole texture of
 * random size at its own position and returns itself to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HoleObstacle : DynamicObstacle
{
	public Texture2D[] holes;

	protected override void OnUpdate()
	{
		UnityEngine.Object.FindObjectOfType<TouchDigging>().Explode(base.transform.position, this.holes[UnityEngine.Random.Range(0, this.holes.Length)], this.GetSize());
		this.Remove();
	}

	protected Vector2 GetSize()
	{
		// Width and height are rolled separately, so range (2, 5) could give 3.1 by 4.7.
		return new Vector2(UnityEngine.Random.Range(base.range.x, base.range.y), UnityEngine.Random.Range(base.range.x, base.range.y));
	}
}
