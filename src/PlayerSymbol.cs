/*
 * Empty marker component that the player controller references without requiring it.
 */
using UnityEngine;

public class PlayerSymbol : MonoBehaviour {
	
}
