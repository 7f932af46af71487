/*
 * Empty component with no members, giving its object a type that can be attached and found.
 */
using UnityEngine;

public class ObstacleRoot : MonoBehaviour
{
}
