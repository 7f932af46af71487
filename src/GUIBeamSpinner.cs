/*
 * Spins its object about the z axis by speed degrees every frame, with no scaling by frame time.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Soomla.Store;
using UnityEngine;

public class GUIBeamSpinner : MonoBehaviour
{
	public float speed;

	private Transform me;

	private void Start()
	{
		me = transform;
	}

	private void Update()
	{
		me.Rotate(0f, 0f, speed);
	}
}
