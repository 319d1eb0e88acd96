// Stand-ins for the ad SDKs: Unity Ads (UnityEngine.Advertisements) and AdMob (admob). No ads are
// fetched or shown; each says what it was asked to do. hasAds (on by default) says whether the
// network has ads to give.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool hasAds = true;

        public static bool IsReady(string placementId)
        {
            if (!hasAds)
            {
                Console.WriteLine("Unity Ads: no " + placementId + " ready");
            }
            return hasAds;
        }

        /// <summary>
        /// The view is watched to the end.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: show " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onRewarded = "onRewarded";
    }

    public class Admob
    {
        static Admob instance;
        public static bool hasAds = true;
        bool interstitialReady, rewardedVideoReady;

        public AdmobEventHandler interstitialEventHandler;
        public AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance() => instance ??= new Admob();

        public void initAdmob(string bannerId, string interstitialId)
        {
            Console.WriteLine("AdMob: init " + interstitialId);
        }

        public void loadInterstitial()
        {
            interstitialReady = Load(interstitialEventHandler);
        }

        public void loadRewardedVideo(string rewardedVideoId)
        {
            rewardedVideoReady = Load(rewardedVideoEventHandler);
        }

        static bool Load(AdmobEventHandler handler)
        {
            if (!hasAds)
            {
                handler?.Invoke(AdmobEvent.onAdFailedToLoad, "no fill");
            }
            return hasAds;
        }

        public bool isInterstitialReady() => Ready(interstitialReady, "interstitial");

        public bool isRewardedVideoReady() => Ready(rewardedVideoReady, "rewarded video");

        static bool Ready(bool ready, string kind)
        {
            if (!ready)
            {
                Console.WriteLine("AdMob: no " + kind + " ready");
            }
            return ready;
        }

        public void showInterstitial()
        {
            Console.WriteLine("AdMob: show interstitial");
            interstitialReady = false;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }

        public void showRewardedVideo()
        {
            Console.WriteLine("AdMob: show rewarded video");
            rewardedVideoReady = false;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, "");
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }
    }
}
