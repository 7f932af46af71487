/*
 * Animates a mesh around wave poles whose parameters live in per-vertex colors: r is signed
 * strength, g is time shift, b is period and a is amplitude. Awake captures rest positions and UVs
 * and fixes the mode. Start, or setting isResetPoints, seeds random pole vertices from initialVal.
 * Each Update pushes every vertex, or every UV, by each pole's strength and springs it back toward
 * rest, while nonzero strengths oscillate over time. The check field mirrors one vertex's
 * parameters, and setting isWriteVertex writes edited values back.
 */
using UnityEngine;

/// <summary>
/// Parameters of one vertex's wave: its index, the vertex count for reference, and the four values
/// stored in its color channels.
/// </summary>
[System.Serializable]
public struct VertexInspector
{
    public int vertex;
    public int vertexCount;
    [Range(-5, 5)]
    public float dimension;
    [Range(0F, 1F)]
    public float timeShift;
    [Range(0.01F, 10F)]
    public float period;
    [Range(0.01F, 10F)]
    public float amplitude;
    public Color vertexColor;

}
public class MeshWaveDeform : MonoBehaviour
{
    private Mesh mesh;
    private MeshFilter meshFilter;
    /// <summary>
    /// Rest positions captured once; poles measure from them and displaced vertices spring back to
    /// them.
    /// </summary>
    private Vector3[] origins;
    private Vector3[] verticles;
    private Vector2[] uv;
    private Vector2[] uv2;
    private Color[] colors;
    /// <summary>
    /// Snapshot taken in Awake; Update copies it back into isVertexMorphing every frame, so the
    /// mode cannot change after Awake.
    /// </summary>
    private bool isVerticleMorphing;
    public bool isVertexMorphing;
    public VertexInspector initialVal;
    public bool isResetPoints;
    public int morphPoints;
    public int[] poles;
    /// <summary>
    /// Scales the force and also caps displacement, because force applies only while a vertex is
    /// within scale of its rest point.
    /// </summary>
    public float scale;
    [Range(0F, 1F)]
    public float forceY;

    public VertexInspector check;
    /// <summary>
    /// While set, InspectVertex stops overwriting check, so its values can be edited before
    /// isWriteVertex applies them.
    /// </summary>
    public bool isNotRenew;
    public bool isWriteVertex;
    void Awake()
    {
        meshFilter = GetComponent<MeshFilter>();
        mesh = meshFilter.mesh;
        origins = mesh.vertices;
        // Copying uv into uv2 keeps the original UVs as the rest layout that UvMorph pulls back
        // toward.
        mesh.uv2 = mesh.uv;
        uv = mesh.uv;
        uv2 = mesh.uv2;
        for (int i = 0; i < uv2.Length; i++)
        {
            uv2[i] = new Vector2(uv2[i].x, -uv2[i].y);
        }

        // A new color array is all zeros, so no vertex has strength until Reset seeds it.
        colors = new Color[mesh.vertexCount];
        mesh.colors = colors;
        isVerticleMorphing = isVertexMorphing;
    }

    void Start()
    {
        Reset();
    }

    private void Reset()
    {
        poles = new int[morphPoints];
        morphPoints = Mathf.Clamp(morphPoints, 0, mesh.vertexCount);
        int random = 0;
        for (int i = 0; i < morphPoints; i++)
        {
            random = UnityEngine.Random.Range(0, mesh.vertexCount);
            // Strength is drawn around zero, e.g. dimension -2 gives r in [-2, 2], so a pole can
            // push or pull.
            var extrime = Mathf.Abs(initialVal.dimension);
            colors[random].r = UnityEngine.Random.Range(-extrime, extrime);
            colors[random].g = UnityEngine.Random.Range(0, initialVal.timeShift);
            // Period and amplitude are at least 0.01, which keeps MorphColor's division by b away
            // from zero.
            colors[random].b = UnityEngine.Random.Range(0.01f, initialVal.period);
            colors[random].a = UnityEngine.Random.Range(0.01f, initialVal.amplitude);
            poles[i] = random;
        }
        mesh.colors = colors;
        isResetPoints = false;
    }
    void Update()
    {
        isVertexMorphing = isVerticleMorphing;
        // Writing runs before the reload below, so the edited values are already in mesh.colors
        // when colors is read again.
        if (isWriteVertex)
        {
            WriteVertex();
        }
        if(isResetPoints)
        {
            Reset();
        }
        verticles = mesh.vertices;
        colors = mesh.colors;
        uv2 = mesh.uv2;
        InspectVertex();
        float dist = 0;
        if (isVertexMorphing)
        {
            VertexMorph(ref dist);
        }
        else
        {
            UvMorph(ref dist);
        }  
        mesh.colors = colors;
    }
    /// <summary> 
    /// effects verticies
    /// </summary>
    /// <param name="dist"></param>
    private void VertexMorph(ref float dist)
    {
        for (int v = 0; v < verticles.Length; v++)
        {
            Vector3 force = Vector3.zero;
            for (int i = 0; i < morphPoints; i++)
            {
                if (forceY == 0)
                {
                    dist = Vector3.Distance(origins[poles[i]], verticles[v]);
                }
                else
                {
                    dist = Vector2.Distance(new Vector2(origins[poles[i]].x, origins[poles[i]].z), new Vector2(verticles[v].x, verticles[v].z));
                }
                // A vertex at a pole's rest point has distance zero, and 0.01 avoids dividing by
                // it.
                if (dist == 0) dist = 0.01f;
                // Direction from the pole, scaled by strength: a vertex 2 units along x from a
                // pole with r 0.5 gets (2,0,0)/2*0.5 = (0.5,0,0), a push away; a negative r pulls
                // instead.
                force += ((verticles[v] - origins[poles[i]]) / dist * (colors[poles[i]].r));
                if (forceY != 0)
                {
                    force.y += colors[poles[i]].r / (Mathf.Sqrt(dist)) * forceY;
                }
            }
            force = force * scale * 0.1f * Time.deltaTime;
            dist = Vector3.Distance(verticles[v], origins[v]);
            if (dist < scale)
            {
                verticles[v] += force;
            }
            // Removes twice deltaTime of the offset each frame, a spring back to rest; at 50 fps
            // this is 4% per frame.
            verticles[v] -= (verticles[v] - origins[v]) * Time.deltaTime * 2;
            // Maps x and z in [-5, 5] onto UV [1, 0], e.g. x 0 gives 0.5.
            uv2[v] = new Vector2(verticles[v].x * -1 + 5, verticles[v].z * -1 + 5) / 10;
            MorphColor(v);
        }
        mesh.vertices = verticles;
        mesh.uv2 = uv2;
    }

    private void UvMorph(ref float dist)
    {
        for (int v = 0; v < verticles.Length; v++)
        {
            Vector2 force = Vector2.zero;
            for (int i = 0; i < morphPoints; i++)
            {
                dist = Vector2.Distance(uv2[poles[i]], uv[v]);
                if (dist == 0) dist = 0.01f;
                force += ((uv[v] - uv2[poles[i]]) / dist * (colors[poles[i]].r));
            }
            force = force * scale * 0.1f * Time.deltaTime;
            dist = Vector2.Distance(uv[v], uv2[v]);
            if (dist < scale)
            {
                uv[v] += force;
            }
            uv[v] -= (uv[v] - uv2[v]) * Time.deltaTime * 2;
            MorphColor(v);
        }
        mesh.uv = uv;
    }

    private void MorphColor(int v)
    {
        if (colors[v].r != 0)
        {
            // PingPong folds the sine term into [0, a], and subtracting a/2 centres it: with a 1
            // and a term of 0.3, r becomes -0.2.
            colors[v].r = Mathf.PingPong(Mathf.Sin((Time.time + colors[v].g) / (colors[v].b)) * (colors[v].a),
colors[v].a)
- colors[v].a / 2;
            // A strength of exactly zero would fail the check above from then on, so it is nudged
            // to 0.01.
            if (colors[v].r == 0)
            {
                colors[v].r = 0.01f;
            }
        }
    }

    private void InspectVertex()
    {
        var newValues = check;
        newValues.vertex = Mathf.Clamp(newValues.vertex, 0, verticles.Length - 1);
        newValues.vertexCount = mesh.vertexCount;
        newValues.dimension = colors[newValues.vertex].r;
        newValues.timeShift = colors[newValues.vertex].g;
        newValues.period = colors[newValues.vertex].b;
        newValues.amplitude = colors[newValues.vertex].a;
        Color startColor = colors[newValues.vertex];
        // Normalizing turns the four parameters into a unit-length display color.
        Vector4 vertexColor = new Vector4(startColor.r, startColor.g, startColor.b, startColor.a).normalized;
        startColor = new Color(vertexColor.x, vertexColor.y, vertexColor.z, vertexColor.w);
        newValues.vertexColor = startColor;
        if (!isNotRenew)
        {
            check = newValues;
        }
       

    }

    private void WriteVertex()
    { 
        colors = mesh.colors;
        check.vertex = Mathf.Clamp(check.vertex, 0, colors.Length - 1);
        colors[check.vertex].r = check.dimension;
        colors[check.vertex].g = check.timeShift;
        colors[check.vertex].b = check.period;
        colors[check.vertex].a = check.amplitude;
        mesh.colors = colors;
        // Clearing both flags makes this a one-shot write and resumes live mirroring.
        isWriteVertex = false;
        isNotRenew = false;
    }
}
