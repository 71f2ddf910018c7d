/*
 * A canvas that starts hidden, is shown when the "InGameMenu" event fires and is hidden on
 * "UnPause". Resume asks LevelManager to unpause and then hides the canvas itself.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour 
{
    private Canvas c;
    void Awake()
    {
        c = GetComponent<Canvas>();
    }

    // Use this for initialization
    void Start () 
    {
        c.enabled = false;
        EventManager.StartListening("InGameMenu", DoInGameMenu);
        EventManager.StartListening("UnPause", UnPause);
    }
	
	void DoInGameMenu () 
    {
        MonoBehaviourSingleton<LevelManager>.Instance.NextLevel();
        c.enabled = true;
    }
    void UnPause()
    {
        c.enabled = false;
    }

    public void GoToMainMenu()
    {
        MonoBehaviourSingleton<LevelManager>.Instance.ExitLevel();
    }

    public void ResumeButton()
    {
        MonoBehaviourSingleton<LevelManager>.Instance.UnpauseGame();
        // Hides the canvas directly as well as asking LevelManager to unpause.
        UnPause();
    }
}
