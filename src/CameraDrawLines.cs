/*
 * After this camera renders, draws each registered EdgeCollider2D's chain of points as GL line
 * segments at depth zPos in lineMat's colour. Other code adds and removes colliders through
 * AddCollider and RemoveCollider.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraDrawLines : MonoBehaviour 
{
    public Material lineMat;
    public List<EdgeCollider2D> colliders = new List<EdgeCollider2D>();
    public float zPos;

    void DrawConnectingLines()
    {
        for (int i = 0; i < colliders.Count; i++)
        {
            // Starting at 1 pairs each point with the one before it, so a collider with n points
            // gives n-1 segments.
            for (int j = 1; j < colliders[i].pointCount; j++)
            { 
                lineMat.SetPass(0);
                GL.Begin(GL.LINES);
                // Emits the same vertex pair twice, so each segment is drawn twice. The points are
                // used as stored, without the collider's transform.
                for (int k = 0; k < 2; k++)
                {
                    GL.Color(lineMat.color);
                    GL.Vertex3(colliders[i].points[j - 1].x, colliders[i].points[j - 1].y, zPos);
                    GL.Vertex3(colliders[i].points[j].x, colliders[i].points[j].y, zPos);
                }
                GL.End();
            }
        }
    }

    public void AddCollider(EdgeCollider2D collider)
    {
        colliders.Add(collider);
    }
    public void RemoveCollider(EdgeCollider2D collider)
    {
        colliders.Remove(collider);
    }

    void OnPostRender()
    {
        DrawConnectingLines();
    }
}
