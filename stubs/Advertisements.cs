// Stand-in for the Unity Ads service (UnityEngine.Advertisements): ready once initialized, an ad shown finishes at once, the banner never loads.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public enum BannerPosition { TOP_LEFT, TOP_CENTER, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, CENTER }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool isInitialized;
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady(string placementId) => isInitialized;
        // Reports Finished at once (Failed before Initialize).
        public static void Show(string placementId, ShowOptions showOptions) =>
            showOptions?.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);

        public static class Banner
        {
            public static bool isLoaded => false;
            public static void SetPosition(BannerPosition position) { }
            public static void Show(string placementId) { }
            public static void Hide(bool destroy = false) { }
        }
    }
}
