/*
 * Keeps the in-game HUD canvas visible except while paused, and passes its menu and restart
 * buttons to LevelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour 
{
    private Canvas c;
    void Awake()
    {
        c = GetComponent<Canvas>();
        c.enabled = true;
        // Subscribes in Awake, so the handlers are in place before any Start in the scene.
        EventManager.StartListening("Pause", Pause);
        EventManager.StartListening("UnPause", UnPause);
    }

    void Pause()
    {
        c.enabled = false;
    }
    void UnPause()
    {
        c.enabled = true;
    }
    public void InGameMenu()
    {
        MonoBehaviourSingleton<LevelManager>.Instance.DoInGameMenu();
    }
    public void RestartGame()
    {
        MonoBehaviourSingleton<LevelManager>.Instance.RestartLevel();
    }
}
