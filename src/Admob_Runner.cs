using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Loads an interstitial through the Google Mobile Ads API, shows it when asked and then loads the
/// next one. The scene fills the ids.
/// </summary>
public class Admob_Runner : MonoBehaviour
{
    public string AppId;
    public string InterstitialId;
    private InterstitialAd interstitial;

    void Start()
    {
        MobileAds.Initialize(AppId);
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }
}
