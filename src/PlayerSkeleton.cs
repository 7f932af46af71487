/*
 * Empty marker component that the player controller also requires at startup.
 */
using UnityEngine;

public class PlayerSkeleton : MonoBehaviour {
	
}
