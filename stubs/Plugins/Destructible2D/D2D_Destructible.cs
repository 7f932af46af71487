// Stand-in for the Destructible 2D plug-in: an alpha grid over the sprite that stamps clear and that holds bodies up.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class D2D_Destructible : MonoBehaviour
{
	/// <summary>Cells per side of the alpha grid.</summary>
	public int resolution = 64;
	float[] alpha;
	Bounds area;

	static readonly List<D2D_Destructible> active = new List<D2D_Destructible>();

	static D2D_Destructible()
	{
		Physics2D.grounds.Add(point => active.Any(d => d.Solid(point)));
	}

	void OnEnable() { active.Add(this); }
	void OnDisable() { active.Remove(this); }

	void Awake()
	{
		var sprite = GetComponent<SpriteRenderer>().sprite;
		area = sprite.bounds;
		alpha = new float[resolution * resolution];
		for (int y = 0; y < resolution; y++)
			for (int x = 0; x < resolution; x++)
				alpha[y * resolution + x] = sprite.texture.GetPixel(x * sprite.texture.width / resolution, y * sprite.texture.height / resolution).a;
	}

	bool Cell(Vector3 world, out int index)
	{
		var p = transform.InverseTransformPoint(world) - area.min;
		int x = Mathf.FloorToInt(p.x / area.size.x * resolution), y = Mathf.FloorToInt(p.y / area.size.y * resolution);
		index = y * resolution + x;
		return x >= 0 && y >= 0 && x < resolution && y < resolution;
	}

	public bool Solid(Vector2 point) => alpha != null && Cell(point, out int i) && alpha[i] > 0.5f;

	/// <summary>Clears the stamp's area (its alpha times hardness) on every destructible whose layer is in the mask.</summary>
	public static void StampAll(Vector2 position, Vector2 size, float angle, Texture2D stamp, float hardness, int layerMask)
	{
		// The angle is ignored here, so a stamp is never turned, whereas Destructible 2D rotates
		// the stamp by it.
		foreach (var d in active.ToArray())
			if ((layerMask & (1 << d.gameObject.layer)) != 0) d.Stamp(position, size, stamp, hardness);
	}

	void Stamp(Vector2 position, Vector2 size, Texture2D stamp, float hardness)
	{
		var cell = new Vector2(area.size.x * transform.lossyScale.x / resolution, area.size.y * transform.lossyScale.y / resolution);
		for (float wy = position.y - size.y / 2 + cell.y / 2; wy < position.y + size.y / 2; wy += Mathf.Abs(cell.y))
			for (float wx = position.x - size.x / 2 + cell.x / 2; wx < position.x + size.x / 2; wx += Mathf.Abs(cell.x))
			{
				if (!Cell(new Vector3(wx, wy, 0), out int i)) continue;
				float a = stamp.GetPixel(Mathf.FloorToInt((wx - position.x + size.x / 2) / size.x * stamp.width),
					Mathf.FloorToInt((wy - position.y + size.y / 2) / size.y * stamp.height)).a;
				alpha[i] = Mathf.Max(0, alpha[i] - a * hardness);
			}
	}
}
