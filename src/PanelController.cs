/*
 * Fades a CanvasGroup in or out with coroutines. Update keeps input in step with visibility: at
 * alpha 0 or below the group neither takes input nor blocks raycasts, and above that it does both.
 * The exit button is hidden on iPhone, and ExitGame quits the application.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CanvasGroup))]
public class PanelController : MonoBehaviour 
{
    private CanvasGroup group;

	public GameObject exitButton;

    public float Fade = 2;

    // Use this for initialization
    void Awake () 
    {
        group = GetComponent<CanvasGroup>();
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			exitButton.SetActive (false);
		}
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (group.alpha <= 0)
        {
            group.interactable = false;
            group.blocksRaycasts = false;
        }
        else
        {
            group.interactable = true;
            group.blocksRaycasts = true;
        }
	}

    public void FadeIn()
    {
        // Starts the coroutine by its string name.
        StartCoroutine("FadeInCoroutine");
    }

    public void FadeOut()
    {
        StartCoroutine("FadeOutCoroutine");
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    IEnumerator FadeInCoroutine()
    {
        float temp = group.alpha;
        while (temp <= 1)
        {
            group.alpha = temp;
            yield return null;
            // Each frame adds fixedDeltaTime * Fade, not frame time: with fixedDeltaTime 0.02 and
            // Fade 2, alpha rises 0.04 per frame, so a fade from 0 takes about 26 frames.
            temp += Time.fixedDeltaTime * Fade;
        }
        // The loop leaves alpha at its last value at or below 1, so it is snapped to 1 if it is
        // above 0.05.
        if (group.alpha > 0.05f)
            group.alpha = 1;
    }
    IEnumerator FadeOutCoroutine()
    {
        float temp = group.alpha;
        while (temp >= 0)
        {
            group.alpha = temp;
            yield return null;
            temp -= Time.fixedDeltaTime * Fade;
        }
        // Snaps the remainder to exactly 0 so that Update turns off input.
        if (group.alpha < 0.05f)
            group.alpha = 0;
    }
}
