/*
 * Shows the end-of-level canvas when "FinishLevel" fires. It sets the star animator from
 * LevelManager.CompleteLevel, enables the next-level button when NextLevel returns a name, and
 * shows the slowdown bonus image if LevelManager added one. "UnPause" hides the canvas, and the
 * buttons hand menu and restart actions to LevelManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class FinishLevelMenu : MonoBehaviour 
{
    private Canvas c;
    public Text completeCount;

    public Button nextLevelButton;
    
	public Animator starsAnim;
	public Image slowdownBonusImage;

    void Awake()
    {
        c = GetComponent<Canvas>();
    }

	// Use this for initialization
	void Start () 
	{
		c.enabled = false;
		EventManager.StartListening("FinishLevel", OnFinishLevel);
		EventManager.StartListening ("UnPause", UnPause);
		slowdownBonusImage.gameObject.SetActive(false);
	}
	
	void OnFinishLevel ()
    {
		starsAnim.StopPlayback ();
		starsAnim.SetInteger ("Stars", MonoBehaviourSingleton<LevelManager>.Instance.CompleteLevel);

        string nextLevel = MonoBehaviourSingleton<LevelManager>.Instance.NextLevel();

        // An empty name means there is no next level, so the button stays disabled.
        if (nextLevel != string.Empty)
        {
            nextLevelButton.interactable = true;
            // The lambda captures this call's nextLevel and loads it on click.
            nextLevelButton.onClick.AddListener(() => { LoadLevel(nextLevel); });
        }
        else
            nextLevelButton.interactable = false; 
        c.enabled = true;

		slowdownBonusImage.gameObject.SetActive (MonoBehaviourSingleton<LevelManager>.Instance.slowdownBonusAdded);
    }

    void LoadLevel(string level)
    {
        // Hides the canvas and calls LevelManager.Reset before the new scene loads.
        UnPause();
        LevelManager.Reset();
        SceneManager.LoadScene(level);
    }

    void UnPause()
    {
        c.enabled = false;
    }

    public void GoToMainMenu()
    {
        MonoBehaviourSingleton<LevelManager>.Instance.ExitLevel();
    }

    public void RestartButton()
    {
        UnPause();
        MonoBehaviourSingleton<LevelManager>.Instance.RestartLevel();
    }
}
