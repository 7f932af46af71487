/*
 * Each frame moves one chosen vertex of this object's mesh to the negated velocity, so that vertex
 * trails opposite the motion. With isAutoVelocity set, the velocity is the Rigidbody2D velocity
 * scaled by mul; otherwise vel keeps whatever it was set to. Start also randomizes the first
 * child's particle start delay and emission rate.
 */
using UnityEngine;

public class DribController : MonoBehaviour
{
    public Mesh mesh;
    public MeshFilter mf;
    Rigidbody2D rb;
    public Vector2 vel;
    public bool isAutoVelocity;
    [Range(0, 1)] public float mul;
    Vector3[] vertex;
    public int chosen;
    // Use this for initialization
    void Start()
    {
        mf = GetComponent<MeshFilter>();
        mesh = mf.mesh;
        rb = GetComponent<Rigidbody2D>();
        transform.GetChild(0).GetComponent<ParticleSystem>().startDelay = Random.Range(0, 10);
        transform.GetChild(0).GetComponent<ParticleSystem>().emissionRate = Random.Range(0.01f, 0.1f);
    }

 
    void Update()
    {
        if (isAutoVelocity) vel = rb.velocity * mul;
        vertex = mesh.vertices; 
        // Only x and y are replaced and z is kept, e.g. vel (2, -1) puts the vertex at (-2, 1, z).
        vertex[chosen] = new Vector3(-vel.x, -vel.y, vertex[chosen].z);
        mesh.vertices = vertex;
    }


}
