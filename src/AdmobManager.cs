using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Asks for an interstitial when the game starts and shows it after a level is won.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    public static AdmobManager instance = null;
    public string interstitialAdUnitId = "interstitial";
    InterstitialAd interstitial;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.LoadAd();
    }

    /// <summary>
    /// Shows the interstitial when it has loaded; otherwise asks for another.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial failed to load: " + args.Message);
    }
}
