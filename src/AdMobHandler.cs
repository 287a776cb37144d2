/*
 * Wraps the Google Mobile Ads plugin to load, show and reload a banner, an interstitial and a
 * rewarded video, using AdsManager's fail limit and RewardUser. Awake must run first: it
 * initializes the SDK and subscribes the rewarded-video handlers once. InitService then clears the
 * public flags and starts all three loads. SDK callbacks set bannerLoaded, interstitialLoaded and
 * rewardLoaded, and close events start the next load. All three ad types share one failure
 * counter, so enough failures of any kind stop every later request.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobHandler : MonoBehaviour {

    private const string bannerId = "ca-app-pub-0000000000000000/0000000000";
    private const string interId = "ca-app-pub-0000000000000000/1111111111";
    private const string rewardID = "ca-app-pub-0000000000000000/2222222222";
    private const string appId = "ca-app-pub-0000000000000000~3333333333";

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Load failures summed over banner, interstitial and rewarded video. Each Request method
    /// returns early once this exceeds AdsManager.LIMIT_FAIL_LOAD; if the limit were 3, the fourth
    /// failure (count 4) blocks all further loads. Only Awake sets it back to zero, and InitService
    /// does not.
    /// </summary>
    private int failed_load;

    [HideInInspector]
    public bool bannerLoaded = false;

    [HideInInspector]
    public bool interstitialLoaded = false;

    [HideInInspector]
    public bool rewardLoaded = false;

    /// <summary>
    /// True after ShowBanner displays a loaded banner and false after HideBanner destroys it;
    /// interstitials and rewarded videos never change it.
    /// </summary>
    [HideInInspector]
    public bool isShown = false;

    void Awake() {
        MobileAds.Initialize(appId);
        // The rewarded-video object is the plugin's shared instance, so its handlers are attached
        // here once. RequestRewardBasedVideo reuses it and adds no subscriptions, which keeps each
        // event from reaching a handler twice.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        failed_load = 0;
    }

    /// <summary>
    /// Clears the four flags, then starts all three loads; each loaded flag turns true again only
    /// when its load callback arrives.
    /// </summary>
    public void InitService() {
        isShown = false;
        rewardLoaded = false;
        interstitialLoaded = false;
        bannerLoaded = false;
        RequestBanner();
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Asks the SDK directly rather than reading rewardLoaded.
    /// </summary>
    public bool IsReWardAvailable() {
        return rewardBasedVideo.IsLoaded();
    }

    /// <summary>
    /// Builds a fresh request on each call, with gender targeting set; every load in this class
    /// uses it.
    /// </summary>
    private AdRequest CreateAdRequest() {
        return new AdRequest.Builder()
                .SetGender(Gender.Female)
                .Build();

    }

    public void RequestBanner() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        // Destroys the previous banner before the field is overwritten, because the field holds
        // only one view.
        if (this.bannerView != null) {
            this.bannerView.Destroy();
        }

        // Create a smart banner at y = 590.
        this.bannerView = new BannerView(bannerId, AdSize.SmartBanner, 0, 590);

        // A new view needs its handlers attached again; only the loaded and failed handlers change
        // state.
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load a banner ad.
        this.bannerView.LoadAd(this.CreateAdRequest());
    }

    /// <summary>
    /// Does nothing until HandleAdLoaded has set bannerLoaded. That handler also hid the view, so
    /// the banner appears only from here.
    /// </summary>
    public void ShowBanner() {
        if (bannerLoaded) {
            this.bannerView.Show();
            isShown = true;
        }
    }

    /// <summary>
    /// Destroys the loaded banner and requests a replacement. After hiding, ShowBanner stays a
    /// no-op until the new load succeeds, and hiding does nothing when no banner has loaded.
    /// </summary>
    public void HideBanner() {
        if (bannerLoaded) {
            Debug.Log("xxx admob hide banner");

            this.bannerView.Destroy();
            bannerLoaded = false;
            isShown = false;
            RequestBanner();
        }
    }


    public void RequestInterstitial() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        // Each request destroys the old interstitial and builds a new object with fresh handlers.
        if (this.interstitial != null) {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(interId);

        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());


    }

    public void ShowInterstitial() {
        // Checks the SDK's own load state, not interstitialLoaded; the next ad is requested only
        // when HandleInterstitialClosed fires.
        if (this.interstitial.IsLoaded()) {
            this.interstitial.Show();
            interstitialLoaded = false;
        }
    }

    public void RequestRewardBasedVideo() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), rewardID);
    }

    public void ShowRewardBasedVideo() {
        Debug.Log("admob show reward");
        // Shows without a load check. rewardLoaded is cleared here and set again by the next
        // successful load, which the close handler requests.
        rewardBasedVideo.Show();
        rewardLoaded = false;
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args) {
        // Hides the banner as soon as it loads, so it stays off screen until ShowBanner.
        bannerView.Hide();
        bannerLoaded = true;
        MonoBehaviour.print("Admob HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        // Counts toward the shared limit; no retry is made here.
        failed_load++;
        bannerLoaded = false;
        MonoBehaviour.print("Admob HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args) {
        interstitialLoaded = true;
        MonoBehaviour.print("Admob HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        failed_load++;
        interstitialLoaded = false;
        MonoBehaviour.print("Admob HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args) {
        // Requests the next interstitial once the shown one closes, subject to the shared failure
        // limit.
        RequestInterstitial();
        MonoBehaviour.print("Admob HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args) {
        rewardLoaded = true;
        MonoBehaviour.print("Admob HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        // Same shared counter as the banner and interstitial failures.
        failed_load++;
        rewardLoaded = false;
        MonoBehaviour.print(
            "Admob HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        // Reloads through the shared instance after each close.
        RequestRewardBasedVideo();
        MonoBehaviour.print("Admob HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        // Grants the reward through AdsManager when the SDK reports the video earned it; the close
        // event on its own only reloads.
        AdsManager.Instance.RewardUser();

        MonoBehaviour.print("Admob HandleRewardBasedVideoRewarded event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args) {
        MonoBehaviour.print("Admob HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
