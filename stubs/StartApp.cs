// Stand-in for the StartApp SDK: no ad service here; each shown ad prints one line.
using System;

namespace StartApp
{
    public static class StartAppWrapper
    {
        private static bool loaded, splashShown;

        public interface AdEventListener
        {
            void onReceiveAd();

            void onFailedToReceiveAd();
        }

        public enum BannerType
        {
            AUTOMATIC
        }

        public enum BannerPosition
        {
            TOP
        }

        public static void init()
        {
        }

        public static void loadAd(AdEventListener listener)
        {
            loadAd();
            listener.onReceiveAd();
        }

        public static void loadAd()
        {
            loaded = true;
        }

        /// <summary>
        /// Shows the loaded ad once.
        /// </summary>
        public static void showAd()
        {
            if (loaded)
            {
                loaded = false;
                Console.WriteLine("ad: StartApp interstitial");
            }
        }

        /// <summary>
        /// Shows once a run.
        /// </summary>
        public static void showSplash()
        {
            if (!splashShown)
            {
                splashShown = true;
                Console.WriteLine("ad: StartApp splash");
            }
        }

        public static void addBanner(BannerType type, BannerPosition position)
        {
            Console.WriteLine("ad: StartApp banner");
        }

        public static void removeBanner()
        {
            Console.WriteLine("ad: StartApp banner removed");
        }

        /// <summary>
        /// Shows a loaded ad and returns true, else false.
        /// </summary>
        public static bool onBackPressed(string gameObjectName)
        {
            bool shown = loaded;
            showAd();
            return shown;
        }
    }
}
