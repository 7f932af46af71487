/*
 * Scales the background to the camera, on Awake and on each enable, as the world y of the
 * viewport's top-right corner times 0.2; a y of 5 gives a scale of 1.
 */
using UnityEngine;

public class MenuBackgroundController : MonoBehaviour
{
    public Camera cam;

    void Awake ()
    {
        SetBackgroundRez ();
    }

    void OnEnable ()
    {
        SetBackgroundRez ();
    }

    void SetBackgroundRez ()
    {
        float scale = cam.ViewportToWorldPoint (Vector3.one).y * 0.2f;
        transform.localScale = new Vector3 (scale, scale, 1);
    }

    public void SetBackgroundImage ()
    {
    }
}
