/*
 * Shows the total stars earned, adding up the PlayerPrefs "Level0_i" values for every build scene
 * after index 0, once at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StarsCounter : MonoBehaviour 
{
    private Text txt;
 
    void Awake()
    {
        txt = GetComponent<Text>();
    }

    void Start()
    {
        txt.text = CountStars().ToString();
    }

    int CountStars()
    {
        int s = 0;

        for (int i = 1; i <= SceneManager.sceneCountInBuildSettings-1; i++)
        {
            string key = "Level" + 0 + "_" + i;
            // Levels not yet played count as 0.
            int stars = PlayerPrefs.GetInt(key, 0);
            s += stars;
        }

        return s;
    }
	// Update is called once per frame
	void Update () 
    {
	}
}
