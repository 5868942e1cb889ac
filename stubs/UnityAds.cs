// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad service here; each shown ad
// prints one line.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;

        /// <summary>
        /// How the next video ends; a test may set it. It is Finished again after each video.
        /// </summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show()
        {
            Console.WriteLine("ad: Unity video");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: Unity " + placementId);
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            options.resultCallback(result);
        }
    }
}
