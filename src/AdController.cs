using Stores;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdController : MonoBehaviourSingleton<AdController>
{
    void Start()
    {
        // No banner once the no-ads product is bought.
        if (!Purchaser.IsBought(Purchaser.kProductIDNoAD))
            Advertisement.ShowBanner();
    }

    public void HideBanner()
    {
        Advertisement.HideBanner();
    }
}
