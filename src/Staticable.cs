/*
 * Marks its object in Awake so it survives scene loads.
 */
using UnityEngine;

public class Staticable : MonoBehaviour {
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
