/*
 * A level-select button: a click hides the ad banner and loads the scene named by this object's
 * name. SetStars shows up to three star icons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class LevelLoadButton : MonoBehaviour 
{
	private Button button;
    public Transform star1;
    public Transform star2;
    public Transform star3;

    public Text txt;
    // Use this for initialization

	void Awake ()
	{
	    button = GetComponent<Button>();
        // The name is read at click time, so a name set after Awake, as GenerateLevelList does
        // after Instantiate, is the one loaded.
        button.onClick.AddListener(() => { OnClick(transform.name); });

        // All stars start hidden; SetStars only turns them on.
        star1.gameObject.SetActive(false);
        star2.gameObject.SetActive(false);
        star3.gameObject.SetActive(false);
	}

    public void SetText(string t)
    {
        txt.text = t;
    }

	public void SetInteractable(bool i)
	{
		if (button)
			button.interactable = i;
	}
    public void SetStars(int s)
    {
        // Nested tests: 2 shows star1 and star2, 3 or more shows all three, and 0 or less shows
        // none.
        if (s > 0)
        {
            star1.gameObject.SetActive(true);
            if (s > 1)
            {
                star2.gameObject.SetActive(true);
                if (s > 2)
                    star3.gameObject.SetActive(true);
            }
        }
    }

    void OnClick(string level)
    {
        MonoBehaviourSingleton<AdController>.Instance.HideBanner();
		SceneManager.LoadScene(level);
    }
}
