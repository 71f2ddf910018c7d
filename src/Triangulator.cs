using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon, convex or concave, given clockwise or anticlockwise, into its n-2
/// triangles by ear clipping; each triple indexes the points given.
/// </summary>
public class Triangulator
{
    private Vector2[] points;

    public Triangulator(Vector2[] points)
    {
        this.points = points;
    }

    public int[] Triangulate()
    {
        List<int> triangles = new List<int>();
        List<int> left = new List<int>();
        for (int i = 0; i < points.Length; i++)
            left.Add(i);

        // Ears are clipped from an anticlockwise outline.
        if (Area() < 0)
            left.Reverse();

        while (left.Count > 2)
        {
            int ear = 0;
            while (ear < left.Count && !IsEar(left, ear))
                ear++;
            // Only points on one line are left when no ear is found; their triangles are empty.
            if (ear == left.Count)
                ear = 0;

            triangles.Add(left[(ear + left.Count - 1) % left.Count]);
            triangles.Add(left[ear]);
            triangles.Add(left[(ear + 1) % left.Count]);
            left.RemoveAt(ear);
        }
        return triangles.ToArray();
    }

    private float Area()
    {
        float area = 0;
        for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            area += Cross(points[j], points[i], Vector2.zero);
        return area / 2;
    }

    /// <summary>
    /// A convex corner whose triangle holds no other point of the outline.
    /// </summary>
    private bool IsEar(List<int> left, int i)
    {
        Vector2 a = points[left[(i + left.Count - 1) % left.Count]];
        Vector2 b = points[left[i]];
        Vector2 c = points[left[(i + 1) % left.Count]];
        if (Cross(a, b, c) <= 0)
            return false;

        foreach (int k in left)
        {
            Vector2 p = points[k];
            if (p == a || p == b || p == c)
                continue;
            if (Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
                return false;
        }
        return true;
    }

    // Positive when a, b, c turn anticlockwise.
    private static float Cross(Vector2 a, Vector2 b, Vector2 c)
    {
        return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
    }
}
