/*
 * Keeps its object alive across scene loads and clears every Messenger listener each time a new
 * level loads.
 */
using System;
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour
{
	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void OnLevelWasLoaded(int unused)
	{
		Messenger.Cleanup();
	}
}
