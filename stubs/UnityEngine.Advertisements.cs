// Stand-in for the Unity Ads service (an ad service: not rebuilt). Once initialized, each Show prints one line
// naming its placement, so that a run shows when ads come.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions { }

    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (initialized)
                Console.WriteLine("[ad: " + placementId + "]");
        }
    }
}
