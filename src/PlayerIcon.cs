/*
 * Empty marker component that the player controller requires to be assigned.
 */
using UnityEngine;

public class PlayerIcon : MonoBehaviour {
	
}
