// Stand-in for the Google Mobile Ads SDK (AdMob): no ad service here; each shown ad prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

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

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Show();
        }

        public void Show()
        {
            Console.WriteLine("ad: AdMob banner");
        }

        public void Hide()
        {
            Console.WriteLine("ad: AdMob banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("ad: AdMob banner destroyed");
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// Raised when the player closes the shown ad.
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            // The ad counts as loaded at once, where the real SDK loads it asynchronously and the
            // load can fail.
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("ad: AdMob interstitial");
                // OnAdClosed is raised as soon as the ad shows, as if the player closed it at
                // once. The real SDK raises it only when the player closes the ad.
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
