using UnityEngine;

/// <summary>
/// The main camera follows the character down, never up, while playing. Refresh is reached
/// through Updatable.
/// </summary>
public class CameraController : MonoBehaviour
{
	private Vector3 start;
	private PlayerController player;

	void Awake()
	{
		start = transform.position;
	}

	public void Restart()
	{
		transform.position = start;
	}

	public void Refresh(float deltaTime)
	{
		if (player == null)
			player = FindObjectOfType<PlayerController>();
		float y = Mathf.Min(transform.position.y, player.transform.position.y);
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}
}
