/*
 * Fills this object with one LevelLoadButton for each build scene after index 0, named "Level0_i"
 * and showing the stars stored for it. A first pass adds up the stars of all levels, so each
 * button's lock depends on the total.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GenerateLevelList : MonoBehaviour 
{
    public LevelLoadButton selectLevelButtonPrefab;

    public int count;
	// Use this for initialization
	void Start () 
    {
        int starsCount = 0;

        // Scene 0 is skipped; levels run from 1 to the scene count minus 1.
        for (int i = 1; i <= SceneManager.sceneCountInBuildSettings - 1; i++)
        {
            string key = "Level" + 0 + "_" + i;
            int stars = PlayerPrefs.GetInt(key, 0);
            starsCount += stars;
        }

        for (int i = 1; i <= SceneManager.sceneCountInBuildSettings - 1; i++)
        {

            string key = "Level" + 0 + "_" + i;
            int stars = PlayerPrefs.GetInt(key, 0);
            LevelLoadButton sl = Instantiate(selectLevelButtonPrefab);

            sl.gameObject.transform.SetParent(transform, false);
            // LevelLoadButton loads the scene named by this object's name.
            sl.gameObject.name = key;
            sl.transform.localScale = Vector3.one;

            // The first three levels are always open; after that the total must reach i * 2.2,
            // e.g. level 4 needs 9 stars and level 5 needs 11.
            if (i > 3 && starsCount < i* 2.2f)
            {
                sl.SetInteractable(false);
            }

            sl.SetText(i.ToString());
            sl.SetStars(stars);
        }
    }

    // Update is called once per frame
    void Update () 
    {
	
	}
}
