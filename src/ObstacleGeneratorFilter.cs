/*
 * Base for components that inspect, and may discard, each newly placed obstacle.
 */
using UnityEngine;

public abstract class ObstacleGeneratorFilter : MonoBehaviour
{
    public abstract void apply(DynamicObstacle item);
}
