// Stand-in for the Google Mobile Ads SDK, which is an ad service and not here: an interstitial
// loads at once, and showing it prints one line.
using System;

#pragma warning disable CS0067 // no ad here is closed, left or failed

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Console.WriteLine("Interstitial shown");
            AdOpened?.Invoke(this, EventArgs.Empty);
        }
    }
}
