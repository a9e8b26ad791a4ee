// Stand-in for the Google Mobile Ads Unity plug-in: no network and no ad server. It writes to
// standard output what a phone would show, and every load succeeds at once.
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

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top }

    public class BannerView
    {
        readonly string id;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            id = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine($"ad: banner {id} at {position}");

        public void Destroy() => Console.WriteLine($"ad: banner {id} removed");
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed;
#pragma warning disable CS0067 // nothing fails to load here
        public event EventHandler<EventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

        public InterstitialAd(string adUnitId) => id = adUnitId;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Destroy() => loaded = false;

        /// <summary>Nobody is there to look at it, so it closes at once.</summary>
        public void Show()
        {
            Console.WriteLine($"ad: interstitial {id} shown");
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
