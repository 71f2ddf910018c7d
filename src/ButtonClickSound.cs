/*
 * Plays the assigned clip through the required AudioSource whenever a Button on the same object is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class ButtonClickSound : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip audioClip;

    private Button btn;

	// Use this for initialization
	void Awake ()
	{
		audioSource = GetComponent<AudioSource> ();
		// Turning off playOnAwake keeps the clip silent until a click.
		audioSource.playOnAwake = false;
		audioSource.clip = audioClip;

		btn = GetComponent<Button> ();
		if (btn)
			btn.onClick.AddListener (() => {
				Click ();
			}); 
	}

	void Click()
	{
		audioSource.Play ();
	}
}
