/*
 * Empty marker component; the generator creates one if the scene lacks it.
 */
using UnityEngine;

public class ObstaclePool : MonoBehaviour
{
}
