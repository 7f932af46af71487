/*
 * Applies buoyancy and drag to a Rigidbody2D while the public inWater flag is set. Other code sets
 * that flag. While the body is out of water it counts down a time allowance instead. When the
 * allowance reaches zero, Die hides the bubble visuals, turns the circle collider into a trigger
 * and switches off digging. Restart refills the allowance to maxLifeWithoutWater.
 */
using UnityEngine;

public class GAMEInWaterController : MonoBehaviour
{

    private Rigidbody2D rigidBody;
    private WaterController waterControl;
    private Vector3 waterForce;
    private Bubble bubble;

    public bool isPlayerOnCenter;
    public bool inWater;
    public float forceToPoint;

    public float maxLifeWithoutWater;
    public float remainToDieWithoutWater;
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();

        waterControl = FindObjectOfType<WaterController>();
        bubble = FindObjectOfType<Bubble>();
        Restart();
    }

    public void Restart()
    {
        remainToDieWithoutWater = maxLifeWithoutWater;
    }

    void Update()
    {

        InWaterPhysicCorrection();
    }

    void InWaterPhysicCorrection()
    {
        if (inWater)
        {
            rigidBody.drag = 1;
            // With isPlayerOnCenter, the upward force grows with depth below waterCenterY and is
            // clamped to zero above it, so forceToPoint 5 at 2 units below gives 10. Otherwise the
            // force is a constant forceToPoint.
            var kDist = (isPlayerOnCenter) ? Mathf.Max(waterControl.waterCenterY - transform.position.y, 0) * forceToPoint : forceToPoint;
            waterForce = new Vector3(0, kDist, 0);
            Debug.DrawLine(transform.position              , transform.position + waterForce, Color.green);
            // The force is scaled by deltaTime, so the push per second does not depend on frame
            // rate.
            rigidBody.AddForce(waterForce * Time.deltaTime);
			// Time spent in water refills the allowance, capped at maxLifeWithoutWater.
			remainToDieWithoutWater = Mathf.Min(remainToDieWithoutWater + Time.deltaTime, maxLifeWithoutWater);
        }
        else
        {
            rigidBody.drag = 0;
            remainToDieWithoutWater = Mathf.Max(remainToDieWithoutWater - Time.deltaTime, 0);
        }
        // The exact compare works because Mathf.Max clamps the countdown to zero. Die then runs
        // again on every frame while it stays zero.
        if (remainToDieWithoutWater == 0)
        {
            Die();
        }
	}

    void Die()
    {
		bubble.GetComponent<Renderer>().enabled = false;
		bubble.transform.GetChild(0).gameObject.SetActive(false);
		GetComponent<CircleCollider2D>().isTrigger = true;
        FindObjectOfType<TouchDigging>().enabled = false;
    }
}
