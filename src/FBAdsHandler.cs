/*
 * Drives the Audience Network SDK for two banner slots, two interstitial slots and one rewarded
 * video. The active scene picks the slot: the scene named "Score" uses the second banner and
 * interstitial, and any other scene uses the first. InitService clears every flag and starts all
 * five loads. Lambdas attached in each Request method set the loaded flags and count failures in
 * one shared counter. ShowBanner records which slot is on screen in isShown1 or isShown2, and
 * HideBanner reads those to dispose and reload just that slot.
 */
using UnityEngine;
using AudienceNetwork;
using UnityEngine.SceneManagement;

public class FbAdsHandler : MonoBehaviour {
    // banner 1
    private AdView adView;
    private InterstitialAd interstitial;

    // banner 2
    private AdView adView2;
    private InterstitialAd interstitial2;

    private RewardedVideoAd rewardedFBVideoAd;
    /// <summary>
    /// Failures of any of the five ads add to this one counter, and once it exceeds
    /// AdsManager.LIMIT_FAIL_LOAD every Request method returns early. Nothing in this class resets
    /// it, so InitService cannot restart loading after the limit is passed.
    /// </summary>
    private int failed_load;

    [HideInInspector]
    public bool bannerLoaded = false;

    [HideInInspector]
    public bool bannerLoaded2 = false;


    [HideInInspector]
    public bool interstitialLoaded = false;

    [HideInInspector]
    public bool interstitialLoaded2 = false;

    [HideInInspector]
    public bool rewardLoaded = false;

    /// <summary>
    /// Set true whenever either banner is shown. HideBanner does not clear it; only InitService
    /// does.
    /// </summary>
    [HideInInspector]
    public bool isShown = false;

    /// <summary>
    /// Records which banner slot ShowBanner last displayed; ShowBanner sets one true and the other
    /// false, and HideBanner clears the one whose view it disposes.
    /// </summary>
    private bool isShown1 = false;
    private bool isShown2 = false;

    public void InitService() {
        isShown = false;
        isShown1 = false;
        isShown2 = false;

        rewardLoaded = false;
        interstitialLoaded = false;
        interstitialLoaded2 = false;
        bannerLoaded = false;
        bannerLoaded2 = false;

        RequestBanner();
        RequestBanner2();
        RequestInterstitial();
        RequestInterstitial2();
        RequestRewardBasedVideo();
    }

    public bool IsReWardAvailable() {
        // Asks the SDK whether the current rewarded video is valid instead of reading
        // rewardLoaded.
        return rewardedFBVideoAd.IsValid();
    }

    

    public void ShowBanner() {
        var y = 50f;

        if (Screen.height / Screen.width > 2.0f) {
            y = -30f;
        }
        

        // If the chosen slot has not loaded, nothing is shown and all three shown flags keep their
        // old values.
        if (SceneManager.GetActiveScene().name == "Score") {
            if (bannerLoaded2) {
                Debug.Log("fb show banner 2");
                this.adView2.Show(590);
                isShown = true;
                isShown2 = true;
                isShown1 = false;


            }
        } else {
            if (bannerLoaded) {
                Debug.Log("fb show banner 1");
                this.adView.Show(590);
                isShown = true;
                isShown2 = false;
                isShown1 = true;
            }
        }
    }

    public void HideBanner() {
        
        // The slot flag and loaded state are reset only when the view exists, but a new load is
        // requested either way.
        if (isShown2) {
            Debug.Log("fb dispose banner 2");
            if (this.adView2) {
                adView2.Dispose();
                adView2 = null;
                isShown2 = false;
                bannerLoaded2 = false;
            }

            RequestBanner2();
        }

        if (isShown1) {
            Debug.Log("fb dispose banner 1");
            if (this.adView) {
                adView.Dispose();
                adView = null;
                isShown1 = false;
                bannerLoaded = false;
            }

            RequestBanner();
        }
    }

    /// <summary>
    /// Each show immediately starts loading the next ad for the same slot, rather than waiting for
    /// a close event.
    /// </summary>
    public void ShowInterstitial() {
        if (SceneManager.GetActiveScene().name == "Score") {
            if (interstitialLoaded2) {
                Debug.Log("fb show inter 2");
                this.interstitial2.Show();
                interstitialLoaded2 = false;
                RequestInterstitial2();
            }
        } else if (interstitialLoaded) {
            Debug.Log("fb show inter 1");
            this.interstitial.Show();
            interstitialLoaded = false;
            RequestInterstitial();
        }
    }

    public void ShowRewardBasedVideo() {
        Debug.Log("fb show reward");
        // Shows without a validity check; IsReWardAvailable reports whether one is ready.
        rewardedFBVideoAd.Show();
        rewardLoaded = false;
    }

    /// <summary>
    /// Each call builds a new view and attaches new lambdas. bannerLoaded turns true only when
    /// AdViewDidLoad fires, so ShowBanner waits for that.
    /// </summary>
    public void RequestBanner() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        var placementID = "YOUR_BANNER_PLACEMENT_ID_1";
        Debug.Log("fb request banner 1");
        adView = new AdView(placementID, AdSize.BANNER_HEIGHT_50);
        adView.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        adView.AdViewDidLoad = () => {
            Debug.Log("fb ad loaded 1");
            bannerLoaded = true;

        };
        adView.AdViewDidFailWithError = (string error) => {
            Debug.Log("fb Ad view 1 failed to load with error: " + error);
            // Adds to the shared counter that can stop all later requests.
            failed_load++;
            bannerLoaded = false;
        };
        adView.AdViewWillLogImpression = () => {
            Debug.Log("fb Ad view logged impression.");
        };
        adView.AdViewDidClick = () => {
            Debug.Log("fb Ad view clicked.");
        };

        adView.LoadAd();
    }

    public void RequestInterstitial() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        string placementID = "YOUR_INTERSTITIAL_PLACEMENT_ID_1";

        interstitial = new InterstitialAd(placementID);
        interstitial.Register(this.gameObject);

        interstitial.InterstitialAdDidLoad = () => {
            Debug.Log("fb Interstitial 1 ad loaded.");
            interstitialLoaded = true;
        };
        interstitial.InterstitialAdDidFailWithError = (string error) => {
            Debug.Log("fb Interstitial 1 ad failed to load with error: " + error);
            interstitialLoaded = false;
            failed_load++;
        };
        interstitial.InterstitialAdWillLogImpression = () => {
            Debug.Log("fb Interstitial ad logged impression.");
        };
        interstitial.InterstitialAdDidClick = () => {
            Debug.Log("fb Interstitial ad clicked.");
        };

        interstitial.LoadAd();
    }

    /// <summary>
    /// Same steps as RequestBanner for slot 2, with its own placement, writing bannerLoaded2.
    /// </summary>
    public void RequestBanner2() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        var placementID = "YOUR_BANNER_PLACEMENT_ID_2";
        Debug.Log("fb request banner 2");
        adView2 = new AdView(placementID, AdSize.BANNER_HEIGHT_50);
        adView2.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        adView2.AdViewDidLoad = () => {
            Debug.Log("fb ad loaded 2");
            bannerLoaded2 = true;

        };
        adView2.AdViewDidFailWithError = (string error) => {
            Debug.Log("fb Ad view 2 failed to load with error: " + error);
            failed_load++;
            bannerLoaded2 = false;
        };
        adView2.AdViewWillLogImpression = () => {
            Debug.Log("fb Ad view logged impression.");
        };
        adView2.AdViewDidClick = () => {
            Debug.Log("fb Ad view clicked.");
        };

        adView2.LoadAd();
    }

    /// <summary>
    /// Same steps as RequestInterstitial for slot 2; ShowInterstitial reads its flag in the "Score"
    /// scene.
    /// </summary>
    public void RequestInterstitial2() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        string placementID = "YOUR_INTERSTITIAL_PLACEMENT_ID_2";

        interstitial2 = new InterstitialAd(placementID);
        interstitial2.Register(this.gameObject);

        interstitial2.InterstitialAdDidLoad = () => {
            Debug.Log("fb Interstitial 2 ad loaded.");
            interstitialLoaded2 = true;
        };
        interstitial2.InterstitialAdDidFailWithError = (string error) => {
            Debug.Log("fb Interstitial 2 ad failed to load with error: " + error);
            interstitialLoaded2 = false;
            failed_load++;
        };
        interstitial2.InterstitialAdWillLogImpression = () => {
            Debug.Log("fb Interstitial ad logged impression.");
        };
        interstitial2.InterstitialAdDidClick = () => {
            Debug.Log("fb Interstitial ad clicked.");
        };

        interstitial2.LoadAd();
    }

    public void RequestRewardBasedVideo() {
        if (failed_load > AdsManager.LIMIT_FAIL_LOAD) {
            return;
        }
        string placementID = "YOUR_REWARDED_VIDEO_PLACEMENT_ID";

        // A new rewarded-video object is built for every request, so the handlers below belong to
        // that object only.
        rewardedFBVideoAd = new RewardedVideoAd(placementID);
        rewardedFBVideoAd.Register(this.gameObject);

        rewardedFBVideoAd.RewardedVideoAdDidLoad = () => {
            Debug.Log("fb RewardedVideo ad loaded.");
            rewardLoaded = true;
        };
        rewardedFBVideoAd.RewardedVideoAdDidFailWithError = (string error) => {
            Debug.Log("fb RewardedVideo ad failed to load with error: " + error);
            failed_load++;
            rewardLoaded = false;
            
        };
        rewardedFBVideoAd.RewardedVideoAdWillLogImpression = () => {
            Debug.Log("fb RewardedVideo ad logged impression.");
        };
        rewardedFBVideoAd.RewardedVideoAdDidClick = () => {
            Debug.Log("fb RewardedVideo ad clicked.");
        };

        rewardedFBVideoAd.RewardedVideoAdDidClose = () => {
            // Loads the next video after the current one closes, subject to the shared limit.
            RequestRewardBasedVideo();
            Debug.Log("fb Admob HandleRewardBasedVideoClosed event Closed");
        };

        rewardedFBVideoAd.RewardedVideoAdComplete = () => {
            // The reward is granted on completion, in a callback separate from the close callback
            // that reloads.
            AdsManager.Instance.RewardUser();
            Debug.Log(
                "fb HandleRewardBasedVideoRewarded event received");
        };

        rewardedFBVideoAd.LoadAd();

    }

}
