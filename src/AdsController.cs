/*
 * Keeps one persistent object that loads and shows Google Mobile Ads rewarded videos, grants the
 * reward and logs the outcome to analytics. Start subscribes to the RewardBasedVideoAd singleton's
 * events and requests the first ad, and the failed-load and closed handlers request another, so an
 * ad is normally preloaded for the next ShowVideoAds. Each show request stores one callback, which
 * the outcome handlers invoke once and then clear: true on reward, false on a failed load or a
 * close. In the editor the ad is skipped and the reward granted at once. The lowercase on-prefixed
 * callbacks apply the same callback, reward and tracking steps, but never request a new ad.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; any later copy destroys its own game object.
    /// </summary>
    public static AdsController instance;

    [SerializeField]
    private bool _test;

    /// <summary>
    /// In the editor this always reports true, so reward buttons work without the SDK; on a device
    /// it asks the SDK whether an ad is loaded right now.
    /// </summary>
    public bool HasRewardAds
    {
        get
        {
            if (Application.isEditor)
                return true;
            return RewardBasedVideoAd.Instance.IsLoaded();
        }
    }

    bool hasRewardAds;
    /// <summary>
    /// Raised through OnReceiveRewardAds each time an ad finishes loading, by either load callback.
    /// </summary>
    public event Action ReceiveRewardAdsHandler;

    /// <summary>
    /// The callback from the latest ShowVideoAds; a new call replaces it even if the previous one
    /// was never reported. It is nulled after its one call so a later event cannot report that
    /// request a second time.
    /// </summary>
    private Action<bool> OnViewAdsCompleteHandler;

    RewardBasedVideoAd rewardBasedVideo;
    
    [SerializeField]
    private string _testDevice ="YOUR_TEST_DEVICE_ID";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // Keeps the single instance and its SDK subscriptions alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

    }
    // Start is called before the first frame update
    void Start()
    {
        // Cached so OnDestroy unsubscribes from the same object; if Start never ran the field
        // stays null and OnDestroy returns early.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // The first load request; its result comes back through the loaded or failed-to-load
        // handler.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
        {
            OnReceiveRewardAds();
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
        // A failed load ends any pending show request with false, then another load is requested.
        if (OnViewAdsCompleteHandler != null)
        {
            OnViewAdsCompleteHandler(false);
            OnViewAdsCompleteHandler = null;
        }
        RequestRewardBasedVideo();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.ADMOB_FAIL);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        // If the reward event arrived before the close, it already cleared the callback and
        // nothing is reported here; otherwise the caller gets false, meaning the ad was closed
        // without a reward.
        if (OnViewAdsCompleteHandler != null)
        {
            OnViewAdsCompleteHandler(false);
            OnViewAdsCompleteHandler = null;
        }
        // Requests the next ad so one is ready for the following ShowVideoAds.
        RequestRewardBasedVideo();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.ADMOB_CANCEL);

    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        if (OnViewAdsCompleteHandler != null)
        {
            OnViewAdsCompleteHandler(true);
            OnViewAdsCompleteHandler = null;
        }
        // The reward is granted here, separately from the caller's callback, so it happens even
        // when no callback was stored.
        ShopManagerGS.Instance.BuyStoreGameSpark();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.MONEY_FREE_COIN);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    private void OnDestroy()
    {
        if (rewardBasedVideo == null)
            return;
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }



    /// <summary>
    /// Outside the editor this stores the callback and shows the ad only if one is loaded. When
    /// none is loaded, nothing is shown and the callback stays stored until a later failed load,
    /// close or reward reports it.
    /// </summary>
    public void ShowVideoAds(Action<bool> OnViewAdsComplete)
    {
        if (Application.isEditor)
        {
            if (OnViewAdsComplete != null)
                OnViewAdsComplete(true);
            ShopManagerGS.Instance.BuyStoreGameSpark();
            return;
        }

        OnViewAdsCompleteHandler = OnViewAdsComplete;
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
    }

    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        // Builds a fresh default request on every call; the SDK answers through the loaded or
        // failed-to-load event.
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    /// <summary>
    /// Protected virtual so a subclass can add behaviour; the null check skips the call when no
    /// listener is subscribed.
    /// </summary>
    protected virtual void OnReceiveRewardAds()
    {
        if (ReceiveRewardAdsHandler == null)
            return;
        ReceiveRewardAdsHandler();
    }

    public void onRewardedVideoLoaded()
    {
        Debug.Log("Appodeal: onRewardedVideoLoaded");
        OnReceiveRewardAds();

    }

    public void onRewardedVideoFailedToLoad()
    {
        Debug.Log("Appodeal: onRewardedVideoFailedToLoad");
        if (OnViewAdsCompleteHandler != null)
        {
            OnViewAdsCompleteHandler(false);
            OnViewAdsCompleteHandler = null;
        }
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.ADMOB_FAIL);
    }

    /// <summary>
    /// Reports success as soon as the video is shown, before it finishes; the reward itself is
    /// granted in onRewardedVideoFinished.
    /// </summary>
    public void onRewardedVideoShown()
    {
        Debug.Log("Appodeal: onRewardedVideoShown");
        if (OnViewAdsCompleteHandler != null)
        {
            OnViewAdsCompleteHandler(true);
            OnViewAdsCompleteHandler = null;
        }
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        Debug.Log("Appodeal: onRewardedVideoFinished");
        ShopManagerGS.Instance.BuyStoreGameSpark();
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.MONEY_FREE_COIN);
    }

    /// <summary>
    /// Only an unfinished close is tracked as a cancel; the pending callback is not touched here.
    /// </summary>
    public void onRewardedVideoClosed(bool finished)
    {
        Debug.Log("Appodeal: onRewardedVideoClosed - " + (finished ? "Finished" : "Cancelled"));
        if (!finished)
        {
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.ADMOB_CANCEL);         
        }
    }

}
