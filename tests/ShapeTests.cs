/*
 * Tests geometry and camera helpers: a DestroyBall's mesh, outline and tint built from its
 * collider, the Triangulator on a concave shape, GL line drawing, the displacement camera's
 * texture and swipe rotation. The L outline and the Area helper let a triangulation be checked by
 * its total area.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShapeTests : Fresh
{
    // An L, concave at (1, 1), anticlockwise; its area is 3.
    static readonly Vector2[] L = { new(0, 0), new(2, 0), new(2, 1), new(1, 1), new(1, 2), new(0, 2) };

    /// <summary>
    /// Sums half the absolute cross product of each triangle's edge vectors; for (0, 0), (1, 0),
    /// (0, 1) that is (1 × 1 − 0 × 0) / 2 = 0.5. Because the values are absolute, a total of 3 from
    /// n − 2 triangles checks the L for gaps and overlaps.
    /// </summary>
    static float Area(Vector2[] p, int[] tris) => Enumerable.Range(0, tris.Length / 3).Sum(t =>
        Math.Abs((p[tris[3 * t + 1]].x - p[tris[3 * t]].x) * (p[tris[3 * t + 2]].y - p[tris[3 * t]].y)
               - (p[tris[3 * t + 1]].y - p[tris[3 * t]].y) * (p[tris[3 * t + 2]].x - p[tris[3 * t]].x)) / 2);

    [Fact]
    public void DestroyBallBuildsItsMeshOutlineAndTintFromItsCollider()
    {
        var wall = Wall(new Color(0, 1, 0, 1), L);
        Mesh mesh = wall.GetComponent<MeshFilter>().mesh;
        // Six vertices give 4 triangles and 12 indices, and the uv copy the outline points.
        Assert.Equal(12, mesh.triangles.Length);
        Assert.Equal(3, Area(L, mesh.triangles), 4);
        Assert.Equal(L, mesh.uv);
        Vector3[] line = wall.GetComponent<LineRenderer>().positions;
        // The line has one point per vertex plus the first again, which closes the loop.
        Assert.Equal(7, line.Length);
        Assert.Equal(line[0], line[6]);
        Assert.Equal(wall.color, wall.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_EmisColor"));
        Assert.True(wall.gameObject.CompareTag("DestroyBall"));

        // Scaling by (2, 3) moves vertex 2, the outline's (2, 1), to (4, 3).
        wall.Scale(new Vector2(2, 3));
        Engine.Frame();
        Assert.Equal(new Vector3(4, 3, 0), wall.GetComponent<MeshFilter>().mesh.vertices[2]);
    }

    [Fact]
    public void TriangulatorCoversAClockwiseConcaveOutlineWithoutOverlap()
    {
        Vector2[] clockwise = L.Reverse().ToArray();
        int[] tris = new Triangulator(clockwise).Triangulate();
        // Reversed, the L runs clockwise; n − 2 triangles covering area 3 show that this winding
        // is handled.
        Assert.Equal(3 * (clockwise.Length - 2), tris.Length);
        Assert.Equal(3, Area(clockwise, tris), 4);
    }

    [Fact]
    public void CameraDrawLinesDrawsEachAddedColliderAfterRendering()
    {
        var drawer = Host.Add<CameraDrawLines>("LineCamera");
        drawer.gameObject.AddComponent<Camera>();
        drawer.lineMat = new Material(Shader.Find("Lines")) { color = Color.red };
        drawer.zPos = 5;
        var edge = Host.Add<EdgeCollider2D>("Edge");
        edge.points = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) };
        // After the frame renders, an added collider is drawn at zPos in the material's colour,
        // and a removed one is not drawn.
        drawer.AddCollider(edge);
        drawer.gameObject.SetActive(true);
        GL.drawn.Clear();
        Engine.Frame();
        Assert.Equal(new[] { new Vector3(0, 0, 5), new Vector3(1, 0, 5) }, GL.drawn.Take(2).Select(d => d.vertex));
        Assert.Equal(new Vector3(1, 1, 5), GL.drawn.Last().vertex);
        Assert.All(GL.drawn, d => Assert.Equal(Color.red, d.color));

        drawer.RemoveCollider(edge);
        GL.drawn.Clear();
        Engine.Frame();
        Assert.Empty(GL.drawn);
    }

    [Fact]
    public void DisplacementCameraRendersAtTheMainCamerasSizeShiftedByDownsample()
    {
        var main = Host.Add<Camera>("Main Camera");
        main.gameObject.tag = "MainCamera";
        main.gameObject.SetActive(true);
        var displacement = Host.Add<DisplacementCamera>("Displacement");
        displacement.gameObject.AddComponent<Camera>();
        displacement.downsample = 2;
        displacement.gameObject.SetActive(true);
        // 480 × 270 is the main camera's size shifted right by a downsample of 2, a quarter each
        // way; the texture also becomes the camera's target.
        Assert.Equal((480, 270), (displacement.rt.width, displacement.rt.height));
        Assert.Same(displacement.rt, displacement.GetComponent<Camera>().targetTexture);
    }

    [Fact]
    public void RotateOnSwipeTurnsOnlyForOneMovingTouch()
    {
        var swipe = Host.Add<RotateOnSwipe>("Board");
        swipe.gameObject.SetActive(true);
        var moved = new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(30, 7) };
        // The frames get one moved touch, then two, then one stationary touch. Only the first
        // turns the board, by the delta's x of 30 about the y axis.
        foreach (var touches in new[] { new[] { moved }, new[] { moved, moved }, new[] { new Touch { phase = TouchPhase.Stationary } } })
        {
            Input.touches = touches;
            Engine.Frame();
        }
        Input.touches = new Touch[0];
        Assert.Equal(new Vector3(0, 30, 0), swipe.transform.eulerAngles);
    }
}
