/*
 * Shows interstitial and rewarded video ads, trying the Unity Ads placement first and falling back
 * to AdMob, bouncing between the two networks while a per-kind retry counter stays within MaxTry.
 * Callers run an Init overload so that ad is set, then call GameOver after each round or
 * GameReward for a reward. The two-argument Init also wires AdMob events that reload ads after
 * they close and retry failed loads. A finished rewarded view from either network invokes
 * CompleteRewardedAd.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class AdManager : Singleton<AdManager>
{
    /// <summary>
    /// Number of GameOver calls per interstitial attempt; with 3, every third call tries an ad, and
    /// any value of 1 or below tries on every call.
    /// </summary>
    public int Interval = 1;
    private string interstitialId = "";
    private string rewardvideoId = "";
    public bool showAdmob = true;
	private admob.Admob ad;
    /// <summary>
    /// Counts GameOver calls since the last interstitial attempt and is compared against Interval.
    /// </summary>
    private int IntervalCount = 0;
    const string placementVideo = "video";
    const string placementRewardedVideo = "rewardedVideo";
    /// <summary>
    /// The Unity-to-AdMob fallback hops and the AdMob load-failure retries for interstitials share
    /// this counter, so both draw on one budget, which GameOver resets.
    /// </summary>
    private int InterstitialFailedLoadCount = 0;
    private int RewardVideoFailedLoadCount = 0;

    /// <summary>
    /// Hops continue while a counter is at most this value; from 0, a chain with neither network
    /// ready checks Unity, AdMob, Unity, AdMob, Unity and AdMob, then stops with the counter at 5.
    /// </summary>
    private const int MaxTry = 4;

    /// <summary>
    /// Set by the requester before GameReward; it is invoked on a finished Unity rewarded view or
    /// on an AdMob onRewarded event.
    /// </summary>
    public System.Action CompleteRewardedAd {
        get; set;
    }

    public void Init(string _interstitialId, string _rewardvideoId, int _Interval)
    {
        Interval = _Interval;
        interstitialId = _interstitialId;
        rewardvideoId = _rewardvideoId;
        //================ Admob=========================
        ad = admob.Admob.Instance();
        // Only this overload subscribes these handlers, so reloads and load retries happen only
        // after it.
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        ad.initAdmob("", _interstitialId);
        ad.loadInterstitial();
        ad.loadRewardedVideo(_rewardvideoId);
    }

    /// <summary>
    /// Sets only the interval and the AdMob instance; no handlers are subscribed and nothing is
    /// preloaded.
    /// </summary>
    public void Init(int _Interval)
    {
        Interval = _Interval;
        ad = admob.Admob.Instance();
    }

    public void GameOver() {
        Debug.Log("GameOver");
        InterstitialFailedLoadCount = 0;
        IntervalCount++;
        // With Interval 2, the first call leaves the count at 1 and shows nothing; the second
        // reaches 2, resets it to 0 and tries an ad.
        if (IntervalCount >= Interval) {
            IntervalCount = 0;
            ShowUnityVideo();
        }
    }

    /// <summary>
    /// Resets the rewarded retry budget on each request, as GameOver does for interstitials.
    /// </summary>
    public void GameReward () {
        RewardVideoFailedLoadCount = 0;
        ShowUnityRewardedVideo();
    }

    void ShowAdmobInterstitial() {
        if (ad.isInterstitialReady()) {
            ad.showInterstitial();
			Debug.LogWarning ("ShowAdmobInterstitial");
        } else {
            if (InterstitialFailedLoadCount <= MaxTry) {
                InterstitialFailedLoadCount++;
                ShowUnityVideo();
            }
        }
    }

    void onInterstitialEvent(string eventName, string msg) {
        if (eventName == admob.AdmobEvent.onAdClosed) {
            // Reloading after each close lets the next fallback find an ad ready.
            ad.loadInterstitial();
        }
        // Retries a failed load while the shared budget lasts; after GameOver's reset the budget
        // starts again from 0.
        if (eventName == admob.AdmobEvent.onAdFailedToLoad && InterstitialFailedLoadCount <= MaxTry) {
            InterstitialFailedLoadCount++;
            ad.loadInterstitial();
        }  
    }

    void onRewardedVideoEvent(string eventName, string msg) {
        if (eventName == admob.AdmobEvent.onAdClosed) {
            ad.loadRewardedVideo(rewardvideoId);
        }
        if (eventName == admob.AdmobEvent.onRewarded) {
            Debug.LogWarning("HandleOnAdRewarded");
            CompleteRewardedAd();
        }
        if (eventName == admob.AdmobEvent.onAdFailedToLoad && RewardVideoFailedLoadCount <= MaxTry) {
            RewardVideoFailedLoadCount++;
            ad.loadRewardedVideo(rewardvideoId);
        }
    }

    public bool IsReadyRewardedVideo() {
        // Reports readiness from one network only, chosen by showAdmob, although the show path
        // tries both.
        if(showAdmob)
        return ad.isRewardedVideoReady();
        else
            return Advertisement.IsReady(placementRewardedVideo);
    }

    void ShowAdmobRewardAd() {
        if (ad.isRewardedVideoReady()) {
            ad.showRewardedVideo();
			Debug.LogWarning ("ShowRewardedVideo");
        }else {
            if (RewardVideoFailedLoadCount <= MaxTry) {
                RewardVideoFailedLoadCount++;
                ShowUnityRewardedVideo();
            }
        }

    }

    void ShowUnityVideo() {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        // When this placement is not ready, control passes to AdMob, which may pass it back here;
        // each hop raises the counter, so the recursion ends.
        if (Advertisement.IsReady(placementVideo)) {
            Advertisement.Show(placementVideo, options);
        } else {
            if (InterstitialFailedLoadCount <= MaxTry) {
                InterstitialFailedLoadCount++;
                ShowAdmobInterstitial();
            }
        }
    }

    void ShowUnityRewardedVideo() {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowVideoResult;
        if (Advertisement.IsReady(placementRewardedVideo)) {
            Advertisement.Show(placementRewardedVideo, options);
        } else {
            if (RewardVideoFailedLoadCount <= MaxTry) {
                RewardVideoFailedLoadCount++;
                ShowAdmobRewardAd();
            }
        }
    }

    /// <summary>
    /// Interstitial results are only logged and grant nothing.
    /// </summary>
    void HandleShowResult(ShowResult result) {
        if (result == ShowResult.Finished) {
            Debug.Log("Video completed - Offer a reward to the player");
        } else if (result == ShowResult.Skipped) {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        } else if (result == ShowResult.Failed) {
            Debug.LogError("Video failed to show");
        }
    }

    void HandleShowVideoResult(ShowResult result) {
        if (result == ShowResult.Finished) {
            Debug.Log("Video completed - Offer a reward to the player");
            // Only the Finished result grants the reward; skipped or failed views are logged and
            // give nothing.
            CompleteRewardedAd();
        } else if (result == ShowResult.Skipped) {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        } else if (result == ShowResult.Failed) {
            Debug.LogError("Video failed to show");
        }
    }
}
