/*
 * Spins this object about z by spinSpeed degrees per second, caching the transform on the first
 * Update.
 */
using UnityEngine;

public class PrizeBeamSpinController : MonoBehaviour
{
    public float spinSpeed;
    Transform me;

    void Update ()
    {
        if (me == null)
            me = transform;
        me.Rotate (new Vector3 (0, 0, spinSpeed * Time.deltaTime));
    }
}
