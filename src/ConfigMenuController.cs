/*
 * Sets up the settings menu at Start. It hides restore-purchases on platforms other than iPhone,
 * hides the no-ads button once that product is bought, hides open-all outside the Windows player,
 * and loads the music toggle from the PlayerPrefs key "Music" (default 1, on). The toggle handler
 * saves the choice and mutes or unmutes the global AudioListener.
 */
using Stores;
using UnityEngine;
using UnityEngine.UI;

public class ConfigMenuController : MonoBehaviour {

    public Button noAdButton;
    public Button slowdownButton;
    public Button restorePurchases;
    public Toggle musicToggle;
    public Button openAllButton;
    // Use this for initialization
    void Start () {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            HideRestorePurchasesButton();
        }
        if(Purchaser.IsBought(Purchaser.kProductIDNoAD))
        {
            HideNoADButton();
        }
		if (Application.platform != RuntimePlatform.WindowsPlayer)
		{
			openAllButton.gameObject.SetActive (false);
		}
        musicToggle.isOn = PlayerPrefs.GetInt("Music", 1) != 0;
	}

    public void HideNoADButton()
    {
        noAdButton.gameObject.SetActive(false);
    }

    public void HideSlowdownButton()
    {
        slowdownButton.gameObject.SetActive(false);
    }

    public void HideRestorePurchasesButton()
    {
        restorePurchases.gameObject.SetActive(false);
    }

    public void OnMusicToggleChanged(bool music)
    {
        // Reads the toggle's current state instead of the parameter.
        if(musicToggle.isOn)
        {
            PlayerPrefs.SetInt("Music", 1);
            AudioListener.pause = false;
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            // Muting both pauses the listener and sets its volume to 0.
            AudioListener.pause = true;
            AudioListener.volume = 0.0f;
        }
    }

    public void OpenAll()
    {
        // Writes 3 stars to keys Level0_1 through Level0_20; for i = 5 the key is "Level0_5", the
        // same format the level list and star counter read.
        for (int i = 1; i <= 20; i++)
        {
            string key= "Level" + 0 + "_" + i;
            PlayerPrefs.SetInt(key, 3);
        }
    }
}
