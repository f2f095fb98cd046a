// Stand-in for the Google Mobile Ads interstitial (not its code): there is no ad network here, so
// every load fails and raises OnAdFailedToLoad with its message.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd() =>
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad network to load " + adUnitId + " from" });
        public bool IsLoaded() => false;
        public void Show() => Console.WriteLine("interstitial shown: " + adUnitId);
    }
}
