/*
 * Switches the camera between its normal look and a blurred, brighter look on the "Pause" and
 * "UnPause" events. Awake saves the inspector bloom and blur values so UnBlur can restore them,
 * and the blured flag makes repeated Blur or UnBlur calls do nothing. The Animator stays disabled
 * until Start enables it; the Slowdown methods only set its "Slowdown" bool.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(BlurOptimized), typeof(BloomOptimized))]
public class CameraController : MonoBehaviour {

    private BlurOptimized bl;
    private BloomOptimized bloom;
    private Animator anim;

    private bool blured = false;
    private float blSize = 3;
    private float bloomThreshold = 0.5f;
    private float bloomIntensity = 1;
    private float bloomSize = 2.05f;

    void Awake()
    {
        bl = GetComponent<BlurOptimized>();
        bl.enabled = false;
        // The saved blur size is the target and start value of the blur coroutines.
        blSize = bl.blurSize;

        bloom = GetComponent<BloomOptimized>();
        // These are read before Blur overwrites them, so UnBlur can put the originals back.
        bloomThreshold = bloom.threshold;
        bloomIntensity = bloom.intensity;
        bloomSize = bloom.blurSize;

        anim = GetComponent<Animator>();
        anim.enabled = false;
        anim.Stop();
    }

	// Use this for initialization
	void Start () 
    {
        anim.enabled = true;
        anim.SetBool("CameraStart", true);
        anim.SetBool("CameraStart", false);
	}

    void OnEnable()
    {
        EventManager.StartListening("Pause", Blur);
        EventManager.StartListening("UnPause", UnBlur);
    }
    void OnDisable()
    {
        EventManager.StopListening("Pause", Blur);
        EventManager.StopListening("UnPause", UnBlur);
    }

    public void Blur()
    {
        if (blured)
            return;
        anim.enabled = true;
        // Plays the BloomFlash state by its hash while the pause look is on.
        anim.Play(Animator.StringToHash("BloomFlash"));
        blured = true;
        bl.enabled = true;

        // The pause look uses fixed bloom values; UnBlur restores the values saved in Awake.
        bloom.threshold = 0.2f;
        bloom.intensity = 2.5f;
        bloom.blurSize = 3.5f;
    }
    public void UnBlur()
    {
        if (!blured)
            return;
        
		anim.Stop ();
        anim.enabled = false;
        blured = false;
        bl.enabled = false;
        bloom.threshold = bloomThreshold;
        bloom.intensity = bloomIntensity;
        bloom.blurSize = bloomSize;
    }

    public void SlowdownIn()
    {
        anim.SetBool("Slowdown", true);
    }
	public void SlowdownOut()
	{
		anim.SetBool ("Slowdown", false);
	}

    public void SwitchBlur()
    {
        if (blured)
        {
            UnBlur();
        }
        else
        {
            Blur();
        }
    }

    /// <summary>
    /// Lowers blurSize by 0.15 each frame from the saved size, e.g. from 3 it takes about 21
    /// frames, then it pins the size to 0 and disables the blur.
    /// </summary>
    IEnumerator UnBlurCoroutine()
    {
        blured = false;
        float temp = blSize;
        while (temp >= 0)
        {
            bl.blurSize = temp;
            yield return null;
            temp -= 0.15f;
        }
        bl.blurSize = 0;
        bl.enabled = false;
    }

    IEnumerator BlurCoroutine()
    {
        blured = true;
        bl.enabled = true;

        float temp = 0;
        while (temp <= blSize)
        {
            bl.blurSize = temp;
            yield return null;
            temp += 0.15f;
        }
        bl.blurSize = blSize;
    }
}
