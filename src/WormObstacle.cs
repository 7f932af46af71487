/*
 * A worm obstacle that crosses the screen sideways at seed speed in a random direction, jumping
 * back to its start side after each pass, until it goes above limit.Up. Touching it starts the
 * death sequence once, and the worm is then removed at the end of its current pass.
 */
using UnityEngine;

public class WormObstacle : DynamicObstacle
{
    private Transform me;
    private float speed;
    private float distanceLength;
    private float side;
    private float distance;

    public int[] faces;
    public tk2dSprite face;

    private bool restart;

    public override void Reset()
    {
        base.Reset();
        me = transform;
        face = transform.GetChild(0).GetComponent<tk2dSprite>();
        var rand = Random.Range(0, faces.Length);
        face.SetSprite(faces[rand]);

        // Mathf.Sign returns 1 for 0, so side is always ±1.
        side = Mathf.Sign(Random.Range(-1f, 1f));
        speed = seed * side;
        distanceLength = ScreenUtil.Width;
        restart = true;
        FromTheFrontToTheMiddleToTheBackToTheEnd();
    }


    protected override void OnUpdate()
    {
        if (limit.Up < me.position.y)
            Remove();

        me.Translate(new Vector3(speed, 0, 0) * Time.deltaTime);
        distance -= Mathf.Abs(speed * Time.deltaTime);
        if (distance < -2)
            FromTheFrontToTheMiddleToTheBackToTheEnd();
    }

    void FromTheFrontToTheMiddleToTheBackToTheEnd()
    {
        if (!restart)
            Remove();
        // Starts 1.25 widths off-screen on the side opposite its motion, with 2.5 widths to
        // travel. With Width 5 and side 1 it starts at x = -6.25 and jumps back once it has moved
        // 14.5 units.
        me.position = new Vector3(-distanceLength * side * 1.25f, me.position.y, 0);
        distance = distanceLength * 2.5f;
    }

    protected override void OnTrigger(Collider2D other)
    {
        SendMessage("DeadSeq");
    }

    protected override void OnCollision(Collision2D other)
    {
        SendMessage("DeadSeq");
    }

    void DeadSeq()
    {
        // The restart flag makes this run once per Reset and marks the current pass as the last
        // one.
        if (restart)
        {
            restart = false;
			MainController.SetDead();
			new GameObject().AddComponent<AnimationAmperage>().Play(FindObjectOfType<PlayerController>(), this);
            SendMessage("PlaySFX");
        }
    }
}
