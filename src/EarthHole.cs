/*
 * On Restart, digs the hole texture into the terrain at a point set relative to the first child of
 * EarthRoot.
 */
using System;
using UnityEngine;

public class EarthHole : MonoBehaviour
{
	public Texture2D hole;

	public Vector2 size = new Vector2(20f, 14f);

	public float indent;

	private void Restart()
	{
		// Spawn is minus limit, so with limit 20 and indent 2 the point is 12 units above that
		// child.
		Vector3 ps = UnityEngine.Object.FindObjectOfType<EarthRoot>().transform.GetChild(0).transform.position + new Vector3(0f, this.indent - LimitBlock.GetInstance().Spawn / 2f, 0f);
		UnityEngine.Object.FindObjectOfType<TouchDigging>().Explode(ps, this.hole, this.size);
	}
}
