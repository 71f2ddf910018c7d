/*
 * Pools shock-wave objects under the singleton. Spawn reuses the first inactive entry, or
 * instantiates the prefab (loaded from Resources if none is assigned) and parents it to the pool.
 * ClearAll deactivates the active waves so that later Spawn calls reuse them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShockWavePool : MonoBehaviourSingleton<ShockWavePool>
{
    public GameObject ShockWavePrefab;
    private List<GameObject> pool = new List<GameObject>();
    // Use this for initialization
    void Awake ()
    {
		if (ShockWavePrefab == null)
			ShockWavePrefab = Resources.Load ("Prefabs/ShockWave", typeof(GameObject)) as GameObject;
    }

    public static void Spawn(Vector2 pos, float scale)
    {
        // Null entries are skipped, which in Unity includes destroyed objects.
        GameObject temp = MonoBehaviourSingleton<ShockWavePool>.Instance.pool.Find(a => a != null && a.activeSelf == false);
        if (temp == null)
        {
            temp = Instantiate(MonoBehaviourSingleton<ShockWavePool>.Instance.ShockWavePrefab, pos, Quaternion.identity) as GameObject;
            temp.transform.parent = MonoBehaviourSingleton<ShockWavePool>.Instance.transform;
            MonoBehaviourSingleton<ShockWavePool>.Instance.pool.Add(temp);
        }
        else
            temp.SetActive(true);
        temp.transform.position = pos;
        // The scale goes on the first child, not the root; z stays 1.
        temp.transform.GetChild(0).localScale = new Vector3(scale, scale, 1);


    }
    public static void ClearAll()
    {
        foreach (GameObject wave in MonoBehaviourSingleton<ShockWavePool>.Instance.pool)
        {
            if (wave.activeInHierarchy)
                wave.SetActive(false);
        }
    }
    
}
