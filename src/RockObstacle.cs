/*
 * Scales a dynamic obstacle's sprite and polygon collider by seed; the edited points array must be
 * assigned back to take effect.
 */
using UnityEngine;

public class RockObstacle : DynamicObstacle
{
    protected override void Initialization()
    {
        var sprite = GetComponent<tk2dSprite>();
        var points = GetComponent<PolygonCollider2D>().points;
        base.Initialization();

        sprite.scale = new Vector3(seed, seed, 1);
        for (int i = 0; i < points.Length; i++)
            points[i] *= seed;
        GetComponent<PolygonCollider2D>().points = points;
    }
}
