using UnityEngine;

/// <summary>
/// Holds the earth piece prefab, which has a SpriteRenderer with a sprite.
/// </summary>
public class EarthPrefab : MonoBehaviour
{
	public GameObject prefab;

	public GameObject Get()
	{
		return prefab;
	}
}
