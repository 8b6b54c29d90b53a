// Stand-in for the Appodeal ads plug-in (AppodealAds.Unity.*): logs what it is asked; ads are loaded once initialized
// or cached, and a rewarded video, when shown, plays to the end at once (listener: Shown, Finished, Closed).
using UnityEngine;
namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int REWARDED_VIDEO = 128;

        /// <summary>Host/test switch: false makes no rewarded video available.</summary>
        public static bool videoLoaded = true;

        static int loaded;
        static IRewardedVideoAdListener rewardedListener;

        public static void initialize(string appKey, int adTypes)
        {
            Debug.Log("[Appodeal] initialize " + appKey + " types " + adTypes);
            loaded |= adTypes;
        }

        public static void setTesting(bool test) { Debug.Log("[Appodeal] setTesting " + test); }
        public static void setLogging(bool logging) { Debug.Log("[Appodeal] setLogging " + logging); }
        public static void confirm(int adTypes) { Debug.Log("[Appodeal] confirm " + adTypes); }

        public static void cache(int adTypes)
        {
            Debug.Log("[Appodeal] cache " + adTypes);
            loaded |= adTypes;
        }

        public static bool isLoaded(int adTypes)
        {
            int available = videoLoaded ? loaded : loaded & ~REWARDED_VIDEO;
            return (available & adTypes) != 0;
        }

        public static bool show(int adTypes)
        {
            Debug.Log("[Appodeal] show " + adTypes);
            if (!isLoaded(adTypes))
                return false;
            // The real SDK calls these listener methods later, while the ad plays and after it is
            // closed; here all three run inside show, before it returns, with amount 1 each time.
            if ((adTypes & REWARDED_VIDEO) != 0 && videoLoaded && rewardedListener != null)
            {
                rewardedListener.onRewardedVideoShown();
                rewardedListener.onRewardedVideoFinished(1, "reward");
                rewardedListener.onRewardedVideoClosed();
            }
            return true;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { rewardedListener = listener; }
    }
}
