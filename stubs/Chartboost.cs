// Stand-in for the Chartboost SDK: no ad service here; each shown ad prints one line.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation();
    }

    public static class Chartboost
    {
        private static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
        private static readonly HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location)
        {
            interstitials.Add(location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            rewardedVideos.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return interstitials.Contains(location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return rewardedVideos.Contains(location);
        }

        /// <summary>
        /// A cached ad shows once, until it is cached again.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (interstitials.Remove(location))
            {
                Console.WriteLine("ad: Chartboost interstitial");
            }
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (rewardedVideos.Remove(location))
            {
                Console.WriteLine("ad: Chartboost rewarded video");
                // The reward passed here is always 0, where the real SDK passes the reward set for
                // the ad.
                didCompleteRewardedVideo?.Invoke(location, 0);
            }
        }
    }
}
