/*
 * Sets the found GAMEInWaterController's inWater flag while this trigger overlaps a collider
 * tagged "Water". It clears the flag when such a collider is left.
 */
using UnityEngine;

public class GAMEWaterFinder : MonoBehaviour
{
    public GAMEInWaterController giwc;
    void Start()
    {
        giwc = FindObjectOfType<GAMEInWaterController>();
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (c.tag == "Water")
        {
            giwc.inWater = true;
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.tag == "Water")
        {
            giwc.inWater = false;
        }
    }
}
