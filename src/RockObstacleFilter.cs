/*
 * Drops a new rock placed too close to the last rock kept. A distance of 6 with seed 2 gives
 * 6/2/1.5 = 2, which is under the default 4, so that rock is removed and not remembered.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RockObstacleFilter : ObstacleGeneratorFilter
{
    public float minimalDistance = 4;
    
    private DynamicObstacle previous;

    public override void apply(DynamicObstacle obstacle)
    {
        if(obstacle.GetComponent<RockObstacle>())
        {
            if(previous != null && previous != obstacle)
            {
                var distance = Vector2.Distance(previous.transform.position, obstacle.transform.position) / obstacle.GetComponent<RockObstacle>().seed / 1.5f;
                if(distance < minimalDistance)
                {
                    obstacle.Remove();
                    return;
                }
            }
            previous = obstacle;
        }
    }
}
