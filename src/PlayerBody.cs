/*
 * Empty marker type for the body prefabs that the player controller attaches.
 */
using UnityEngine;

public class PlayerBody : MonoBehaviour
{
	
}
