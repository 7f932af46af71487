/*
 * A MonoBehaviour holding no fields or methods, adding no behaviour.
 */
using UnityEngine;

public class PlayerAmperage : MonoBehaviour
{
	
}
