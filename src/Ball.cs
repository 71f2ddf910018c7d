using UnityEngine;

/// <summary>
/// A plain or a star ball of one colour; the object is tagged Ball.
/// </summary>
public class Ball : MonoBehaviour
{
    public Color color = Color.white;
    public bool Stared = false;

    public Color GetColor()
    {
        return color;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        // DestroyBall tags its own object at Start.
        if (c.gameObject.CompareTag("DestroyBall"))
            Destroy(gameObject);
    }
}
