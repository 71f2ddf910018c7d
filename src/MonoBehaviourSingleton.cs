using UnityEngine;

public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// The scene's live T: found, or made on a new GameObject when the scene has none. A scene load
    /// destroys the old one, so it is looked up again.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (!instance)
                instance = FindObjectOfType<T>();
            if (!instance)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
