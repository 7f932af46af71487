using UnityEngine;

public class TouchDigging : MonoBehaviour
{
	public LayerMask layers = 1;												// The layers you want to stamp onto
	public float hardness = 1.0f;												// The strength of the destruction
	public float distance = 0.25f;												// Distance from last dig position needed

	public Texture2D stamp;
	[HideInInspector] public bool canDig;
	public Vector2 size = Vector2.one;
	private Camera camera;
	private Vector3 previous;
	private int step;
	
	// Called before the first frame update
	void Start()
	{
		previous = new Vector3();
		this.camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}
	 
	public void Explode(Vector3 position)
	{
		if (enabled)
		{
			// Squared distance is compared with distance itself, so 0.25 means a real spacing of
			// 0.5 units between stamps.
			float deltaPosition = (position - previous).sqrMagnitude;
			
			if (deltaPosition > distance)
			{
				// previous moves only when a stamp is made, so slow drags build up until they pass
				// the threshold.
				Explode(position, stamp, size); previous = position;
			}
		}

	}
	
	/// This function will stamp the specified texture into the ground
	public void Explode(Vector3 position, Texture2D texture, Vector2 size)
	{
		D2D_Destructible.StampAll(position, size, 0.0f, texture, hardness, layers);
	}
	
	/// <summary>
	/// Named Refresh with one float so Updatable picks it up and calls it every frame; deltaTime is
	/// unused.
	/// </summary>
	public void Refresh(float deltaTime) {
		if (Input.GetMouseButton (0) && canDig) {
						Explode (this.camera.ScreenToWorldPoint (Input.mousePosition));
				}
	}

	public void Restart() {
		enabled = true;
	}
}
