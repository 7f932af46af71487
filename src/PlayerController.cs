/*
 * Controls the player object. Awake checks for required parts, Restart resets the position,
 * children and bubble, and SetBody attaches body prefabs by joints. Update turns the deepest point
 * reached into the score, and collisions play a sound scaled by impact. The score is static and
 * held in an ObscuredInt, so every instance shares it and reads it through Points.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerController : MonoBehaviour
{

    public const string TAG = "Player";

    Rigidbody2D rigidBody;

    public PlayerBody body;
    public PlayerIcon icon;
    public PlayerSkeleton skeleton;
    public PlayerAmperage amperage;
	public PlayerSymbol symbol;
    public GAMESfxMultiPlayer sfx;

    public Vector3 startPosition = new Vector3(0, 10, 0);

    static ObscuredInt points;

    public static int Points
    {
        get { return points; }
    }

    Bubble bubble;
    Transform sprite;
    /// <summary>
    /// Hides Component.transform with a reference cached in Awake.
    /// </summary>
    public new Transform transform;

    void Awake()
    {
        transform = GetComponent<Transform>();
        // A missing body, icon or skeleton stops startup with an exception.
        if (body == null)
            throw new System.Exception("Player need a body");
        if (icon == null)
            throw new System.Exception("Player need a icon");
        if (skeleton == null)
            throw new System.Exception("Player need a skeleton");
        bubble = FindObjectOfType<Bubble>();
        sfx = GetComponent<GAMESfxMultiPlayer>();
    }

	void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
	}

    public void Restart()
    {
        enabled = true;
        points = 0;

        transform.position = startPosition;
        transform.eulerAngles = Vector3.zero;

        // Children are detached before Destroy because destruction waits until the end of the
        // frame; without that, childCount would never drop and the loop wouldn't end.
        while (transform.childCount > 0)
        {
            var it = transform.GetChild(0);
            it.parent = null;
            Destroy(it.gameObject);
        }

        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<CircleCollider2D>().isTrigger = false;

        bubble.GetComponent<Renderer>().enabled = true;
        bubble.transform.GetChild(0).gameObject.SetActive(true);
        bubble.gameObject.SetActive(true);
    }

    /// <summary>
    /// Needs Start to have run, since joints are connected to the rigidBody assigned there.
    /// </summary>
    public void SetBody(PlayerBody prefab, int order = -1)
    {
        var newBody = Instantiate<PlayerBody>(prefab);
        newBody.transform.parent = transform;
        newBody.transform.localPosition = new Vector3();
        newBody.transform.eulerAngles = Vector3.zero;

        // A body without its own Rigidbody2D hooks every unconnected joint under the player to the
        // player's rigidbody; otherwise only the body's own joint is connected.
        if (newBody.GetComponent<Rigidbody2D>() == null)
        {
            var joints = GetComponentsInChildren<AnchoredJoint2D>();
            foreach (var item in joints)
                if (item.connectedBody == null)
                    item.connectedBody = rigidBody;
        }
        else
            newBody.GetComponent<AnchoredJoint2D>().connectedBody = rigidBody;

        // -1 keeps the prefab's sorting; any other value is set on the new body and on every
        // tk2dSprite under the player.
        if (order != -1)
        {
            newBody.GetComponent<tk2dSprite>().SortingOrder = order;
            var sprites = GetComponentsInChildren<tk2dSprite>();
            foreach (var it in sprites)
                it.SortingOrder = order;
        }    
    }

    void Update()
    {
        points = DistanceToPoints(points, transform.position.y);
    }

    public static int DistanceToPoints(int previous, float distance)
    {
        // Integer division drops the fraction: y = -12.37 gives 123/10 = 12. The score never goes
        // down, and heights above 0 give negative values that lose to the previous score.
        return Mathf.Max(Mathf.FloorToInt(-distance * 10) / 10, previous);
    }

    public static int PointsToDistance(int points)
    {
        return -points;
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        if (MainController.isDead)
            return;
        // Strength grows with squared relative speed; 10 units/s gives 1.
        sfx.Play(c.relativeVelocity.sqrMagnitude * 0.01f);
    }
}
