/*
 * On Awake, builds five box-collider children that frame the area from ScreenUtil.Screen: a claw
 * obstacle just under the top edge, an upper wall at one and a half screen heights, a bottom wall,
 * and left and right walls three heights tall. Each wall is one unit thick and centred half a unit
 * from its edge.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    public void Awake()
    {
        var screen = ScreenUtil.Screen;
        Create("Claw", new Vector3(0, screen.height - 0.5f, 0), new Vector3(screen.width * 2, 1, 1)).AddComponent<DeathClawObstacle>();
        Create("Top", new Vector3(0, screen.height * 1.5f, 0), new Vector3(screen.width*2, 1, 1)).AddComponent<UpWall>();
        Create("Bottom", new Vector3(0, screen.y - 0.5f, 0), new Vector3(screen.width * 2, 1, 1));
        Create("Left", new Vector3(screen.x - 0.5f, screen.height *0, 0), new Vector3(1, screen.height * 3, 1));
        Create("Right", new Vector3(screen.width + 0.5f, screen.height * 0, 0), new Vector3(1, screen.height * 3,1));
    }

    private GameObject Create(string name, Vector3 position, Vector3 scale)
    {

        GameObject g = new GameObject();
        g.name = name;
        g.AddComponent<BoxCollider2D>();
        g.transform.SetParent(transform);
        g.transform.position = position;
        // Scale is local, so this object's own scale also affects each wall's size.
        g.transform.localScale = scale;
        return g;
    }
}
