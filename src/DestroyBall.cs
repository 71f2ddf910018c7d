/*
 * Builds a visible shape from the object's PolygonCollider2D: an outline through the LineRenderer
 * and a filled mesh triangulated by Triangulator, tinted through the material's "_EmisColor".
 * Awake gives each instance its own material made from a particle shader with tex, tiling and
 * offset. Scale multiplies the collider points and sets dirty, so Update rebuilds the mesh and
 * colour on the next frame. It runs in edit mode too.
 */
using UnityEngine;

[RequireComponent( typeof(MeshRenderer), typeof(LineRenderer), typeof(MeshFilter))]
[RequireComponent( typeof(PolygonCollider2D))]
[ExecuteInEditMode()]
public class DestroyBall : MonoBehaviour
{

    bool dirty = false;
    
    
    public Texture tex;
    Material mat;

	MeshRenderer mr;

    public Color color = Color.red;
    
    public Vector2 tailing = Vector2.one;
    public Vector2 offset = Vector2.zero;
    

    void Awake()
    {

        if (mr == null)
            mr = GetComponent<MeshRenderer>();
        // A new material is made per instance and assigned as sharedMaterial, so UpdateColor tints
        // only this object.
        mat = new Material(Shader.Find("Particles/VertexLit Blended"));

        mat.mainTexture = tex;
		mat.mainTextureScale = tailing;
		mat.mainTextureOffset = offset;
        mr.sharedMaterial = mat;
    }

    // Use this for initialization
    void Start()
    {
        UpdateMesh();
        UpdateColor();

        // The tag lets other code recognise this object on contact.
        gameObject.tag = "DestroyBall";

    }

    // Update is called once per frame
    void Update()
    {
        if (dirty)
        {
            UpdateMesh();
            UpdateColor();
        }
    }

    public void Scale(Vector2 s)
    {
        dirty = true;
        PolygonCollider2D pc = gameObject.GetComponent<PolygonCollider2D>();

        int i;
        int numFacets;
        Vector2[] vertices;

        numFacets = pc.GetTotalPointCount();
        vertices = pc.points;

        for (i = 0; i < numFacets; i++)
        {
            // Scaling is about the collider's local origin: point (1,2) with s = (2,0.5) becomes
            // (2,1).
            vertices[i].x *= s.x;
            vertices[i].y *= s.y;
        }

        pc.points = vertices;
    }

    void UpdateMesh()
    {
        int num = 0;
		
		PolygonCollider2D pc = gameObject.GetComponent<PolygonCollider2D>();
        LineRenderer lr = gameObject.GetComponent<LineRenderer>();

        num = pc.GetTotalPointCount();

        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();

        Vector2[] vert = pc.points;
        Vector3[] vertices = new Vector3[num];

        // One extra position repeats vertex 0 at the end, closing the outline.
        lr.SetVertexCount(num + 1);

        for (int i = 0; i < num; i++)
        {
            vertices[i] = new Vector3(vert[i].x, vert[i].y, 0);
            
            lr.SetPosition(i, vertices[i]);
        }

        lr.SetPosition(num, vertices[0]);

        Triangulator tr = new Triangulator(vert);
        int[] triangles = tr.Triangulate();

        mesh.vertices = vertices;
        mesh.triangles = triangles;
        // UVs are the raw collider coordinates, so the material's tiling and offset map the
        // texture over them.
        mesh.uv = vert;
        mesh.normals = vertices;


        mf.mesh = mesh;

        // Clearing dirty after a rebuild means Update rebuilds once for each Scale call.
        dirty = false;
    }

    public void UpdateColor()
    {
        if (mr == null)
            return;
        if (mr.sharedMaterial == null)
            return;
        
        mr.sharedMaterial.SetColor("_EmisColor", color);


    }


}
