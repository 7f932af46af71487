/*
 * Holds static world-space screen bounds. Init computes them once from a camera, and the
 * properties read them back. Until Init runs, every value stays at its default and IsInit is
 * false.
 */
using UnityEngine;

public class ScreenUtil
{
    private static Rect screen;
    private static float x = 0;
    private static float y;
    private static float width;
    private static float height;
    private static bool init;

    public static Rect Screen
    {
        get
        {
            return screen;
        }
    }

    public static float X
    {
        get
        {
            return x;
        }
    }

    public static float Y
    {
        get { return y; }
    }

    public static float Width
    {
        get { return width; }
    }

    public static float Height
    {
        get { return height; }
    }


    public static bool IsInit
    {
        get { return init; }
    }

    public static void Init(Camera camera)
    {
        init = true;
        // Vector3.forward is screen pixel (0,0) at depth 1, so point is the world position of the
        // bottom-left corner.
        Vector3 point = camera.ScreenToWorldPoint(Vector3.forward);
        x = point.x;
        y = point.y;
        screen.x = point.x;
        screen.y = point.y;
        point = camera.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0));
        // Width and height are the absolute world coordinates of the top-right corner, not
        // distances from the bottom-left. For a camera centred on the origin whose top-right lands
        // at (8, 5), they are 8 and 5.
        screen.width = Mathf.Abs(point.x);
        screen.height = Mathf.Abs(point.y);
        width = screen.width;
        height = screen.height;
    }
}
