/*
 * A MonoBehaviour without fields or methods, adding no behaviour itself.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
	
}
