// Stands in for the Google Mobile Ads plug-in (not on these machines): the members that Game and
// Controller call. There is no ad server: every load fails and no ad is ever shown.
// AdFailedToLoadEventArgs is the plug-in's class that stays in src/.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request) =>
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad server" });

        public bool IsLoaded() => false;

        public void Show()
        {
        }
    }

    public class RewardBasedVideoAd
    {
        public void LoadAd(AdRequest request, string adUnitId)
        {
        }
    }

    public class NativeExpressAdView
    {
    }

    public class BannerView
    {
    }
}
