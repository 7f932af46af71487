/*
 * Draws a tiled tunnel wall whose drawn length is a 0 to 1 fraction of the screen width times 100,
 * updated every frame.
 */
using UnityEngine;

public class MoleWall : MonoBehaviour
{
	private tk2dTiledSprite tiles;

	private float length;

	private float width;

	private void Start()
	{
		this.width = ScreenUtil.Width * 100f;
		this.tiles = base.GetComponent<tk2dTiledSprite>();
	}

	public void Reset()
	{
		this.Length = 1f;
	}

	public float Length
	{
		get
		{
			return this.length;
		}
		set
		{
			// Values outside 0 to 1 are clamped, so 1.4 becomes 1 and -0.2 becomes 0.
			this.length = Mathf.Max(Mathf.Min(value, 1f), 0f);
		}
	}

	private void Update()
	{
		if (this.tiles != null)
		{
			// With a screen width of 8 and length 0.5, the wall is 400 by 118.
			this.tiles.dimensions = new Vector2(this.length * this.width, 118f);
		}
		else
		{
			this.tiles = base.GetComponent<tk2dTiledSprite>();
		}
	}
}
