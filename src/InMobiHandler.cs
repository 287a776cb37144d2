/*
 * Loads and shows InMobi banner, interstitial and rewarded video ads. Awake configures the plugin
 * with the account ID and targeting. InitService then clears the flags and starts only the
 * interstitial and rewarded loads. A banner is requested each time ShowBanner is called, and it is
 * marked shown when its load succeeds. Dismiss events reload the next interstitial or video, and a
 * completed reward action calls AdsManager.Instance.RewardUser. Failures of all three kinds share
 * one counter that stops further requests past AdsManager.LIMIT_FAIL_LOAD.
 */
using System;
using UnityEngine;
using InMobiAds.Api;
using UnityEngine.SceneManagement;

public class InMobiHandler : MonoBehaviour {

    private string bannerId = "YOUR_INMOBI_BANNER_PLACEMENT_ID";
    private string instertitialId = "YOUR_INMOBI_INTERSTITIAL_PLACEMENT_ID";
    private string rewardId = "YOUR_INMOBI_REWARDED_PLACEMENT_ID";
    private string InMobiId = "YOUR_INMOBI_ACCOUNT_ID";

    /// <summary>
    /// Set to zero in Awake only; once it exceeds AdsManager.LIMIT_FAIL_LOAD, no Request method
    /// loads again.
    /// </summary>
    private int failed_load;

    private BannerAd bannerAd;

    private InterstitialAd interstitialAd;

    private RewardedVideoAd rewardedVideoAd;

    [HideInInspector]
    public bool bannerLoaded = false;

    [HideInInspector]
    public bool interstitialLoaded = false;

    [HideInInspector]
    public bool rewardLoaded = false;

    [HideInInspector]
    public bool isShown = false;


    void Awake() {
        Debug.Log("Inmobi init");
        failed_load = 0;
        // Age and language targeting are set on this plugin object, which is not kept after Awake.
        InMobiPlugin plugin = new InMobiPlugin(InMobiId);
        plugin.SetAge(20);
        plugin.SetLanguage("chinese");
    }

    /// <summary>
    /// No banner request is made here; ShowBanner makes one.
    /// </summary>
    public void InitService() {
        isShown = false;
        rewardLoaded = false;
        interstitialLoaded = false;
        bannerLoaded = false;
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    public bool IsRewardAvailable() {
        return rewardedVideoAd.isReady();
    }

    public void RequestBanner() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        Debug.Log("Inmobi request banner");
        if (bannerAd != null)
        {
            bannerAd.DestroyAd();
            bannerAd = null;
        }
        // Any earlier banner was destroyed above, so at most one banner object is held at a time.
        bannerAd = new BannerAd(bannerId, 320, 50, 5);
        bannerAd.OnAdLoadFailed += BannerHandleAdLoadFailed;
        bannerAd.OnAdLoadSucceeded += BannerHandleOnAdLoadSucceeded;

        bannerAd.LoadAd();        
    }

    public void RequestInterstitial() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        Debug.Log("Inmobi request interstitial");
        interstitialAd = new InterstitialAd(instertitialId);
        interstitialAd.OnAdLoadFailed += InterHandleAdLoadFailed;
        interstitialAd.OnAdDismissed += InterHandleAdDismissed;
        interstitialAd.OnAdLoadSucceeded += InterHandleOnAdLoadSucceeded;
        interstitialAd.LoadAd();
    }

    public void RequestRewardBasedVideo() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        Debug.Log("Inmobi request reward");
        rewardedVideoAd = new RewardedVideoAd(rewardId);        
        rewardedVideoAd.OnAdLoadFailed += VideoHandleAdLoadFailed;
        rewardedVideoAd.OnAdDismissed += VideoHandleAdDismissed;
        rewardedVideoAd.OnAdRewardActionCompleted += HandleRewardActionCompleted;
        rewardedVideoAd.OnAdLoadSucceeded += VideoHandleOnAdLoadSucceeded;
        rewardedVideoAd.LoadAd();
    }

    /// <summary>
    /// Showing means loading a new banner: an existing one is destroyed and replaced, and isShown
    /// becomes true when the load succeeds.
    /// </summary>
    public void ShowBanner() {
        RequestBanner();
    }

    public void HideBanner() {
        // In the "Menu" scene hiding is skipped entirely, so a banner stays up there; elsewhere
        // the banner is destroyed and its flags cleared.
        if (SceneManager.GetActiveScene().name != "Menu") {
            bannerLoaded = false;
            if (bannerAd != null) {
                bannerAd.DestroyAd();
                bannerAd = null;
                isShown = false;
            }
        }
    }

    public void ShowInterstitial() {
        // Checks the SDK's readiness rather than interstitialLoaded; when it is not ready, this
        // only logs.
        if (interstitialAd.isReady()) {
            interstitialAd.Show();
            interstitialLoaded = false;
        } else {
            Debug.Log("Inmobi Interstitial is not ready yet");
        }
    }

    public void ShowRewardBasedVideo() {
        if (rewardedVideoAd.isReady()) {
            rewardedVideoAd.Show();
            rewardLoaded = false;
        } else {
            Debug.Log("Inmobi Rewarded video ad is not ready yet");
        }
    }

    #region Banner callback handlers

    public void BannerHandleOnAdLoadSucceeded(object sender, EventArgs args) {
        Debug.Log("Inmobi BannerHandleOnAdLoadSucceded event received");
        // Load success counts as shown, since ShowBanner only starts a load.
        isShown = true;
        bannerLoaded = true;
    }

    public void BannerHandleAdLoadFailed(object sender, AdLoadFailedEventArgs args) {
        Debug.Log("Inmobi BannerHandleAdLoadFailed event received with message: " + args.Error);
        bannerLoaded = false;
        failed_load++;
    }

    #endregion

    #region Interstitial callback handlers

    public void InterHandleOnAdLoadSucceeded(object sender, EventArgs args) {
        Debug.Log("Inmobi InterHandleOnAdLoadSucceded event received");
        interstitialLoaded = true;
    }
    public void InterHandleAdLoadFailed(object sender, AdLoadFailedEventArgs args) {
        Debug.Log("Inmobi InterAdLoadFailed event received with message: " + args.Error);
        failed_load++;
        interstitialLoaded = false;
    }

    public void InterHandleAdDismissed(object sender, EventArgs args) {
        Debug.Log("Inmobi InterAdDismissed event received");
        // Loads the next interstitial once the shown one is dismissed.
        RequestInterstitial();
    }

    #endregion

    #region RewardBasedVideo callback handlers
    public void VideoHandleOnAdLoadSucceeded(object sender, EventArgs args) {
        Debug.Log("Inmobi VideoHandleOnAdLoadSucceded event received");
        rewardLoaded = true;
    }

    public void HandleRewardActionCompleted(object sender, AdRewardActionCompletedEventArgs args) {
        Debug.Log("Inmobi HandleRewardActionCompleted event received for " + args.Rewards);
        // Grants the reward through AdsManager; the Rewards argument is only logged.
        AdsManager.Instance.RewardUser();
    }

    public void VideoHandleAdDismissed(object sender, EventArgs args) {
        Debug.Log("Inmobi VideoAdDismissed event received");
        // Builds and loads a new rewarded video after each dismissal.
        RequestRewardBasedVideo();
    }

    public void VideoHandleAdLoadFailed(object sender, AdLoadFailedEventArgs args) {
        Debug.Log("Inmobi VideoAdLoadFailed event received with message: " + args.Error);
        failed_load++;
        rewardLoaded = false;
    }

    #endregion
}
