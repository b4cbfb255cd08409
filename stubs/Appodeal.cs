// Stand-in for the Appodeal ad service (AppodealAds.Unity): no ads are fetched. Each type passed to initialize
// counts as loaded a moment (LoadTime) later; show prints what it shows and plays a rewarded video through to its
// listener.
using System;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int REWARDED_VIDEO = 8;

        internal static int loaded;
        private const float LoadTime = 0.05f;
        private static float loadedAt;
        private static IRewardedVideoAdListener rewardedListener;

        /// <summary>
        /// Both are empty here; in the Appodeal SDK they turn off the location permission check and
        /// set test mode.
        /// </summary>
        public static void disableLocationPermissionCheck() { }

        public static void setTesting(bool testing) { }

        /// <summary>
        /// appKey is ignored here, whereas the SDK uses it to identify the app; only the ad-type
        /// bits are recorded.
        /// </summary>
        public static void initialize(string appKey, int adTypes)
        {
            if (loaded == 0)
            {
                loadedAt = UnityEngine.Time.time + LoadTime;
            }
            loaded |= adTypes;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { rewardedListener = listener; }

        public static bool isLoaded(int adType) => (loaded & adType) != 0 && UnityEngine.Time.time >= loadedAt;

        public static bool show(int adType)
        {
            Console.WriteLine("Appodeal: showing " + Name(adType));
            if (adType == REWARDED_VIDEO && rewardedListener != null)
            {
                rewardedListener.onRewardedVideoShown();
                rewardedListener.onRewardedVideoFinished(1, "reward");
                rewardedListener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public static void hide(int adType) { Console.WriteLine("Appodeal: hiding " + Name(adType)); }

        private static string Name(int adType) => adType switch
        {
            INTERSTITIAL => "interstitial",
            BANNER => "banner",
            BANNER_BOTTOM => "banner at the bottom",
            _ => "rewarded video",
        };
    }
}
