/*
 * A MonoBehaviour with no fields or methods, so no behaviour.
 */
using UnityEngine;

public class EarthRoot : MonoBehaviour
{
	
}
