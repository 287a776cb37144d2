using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows the rhythm game's ads through the network handlers its scene holds, taking the first
/// network that has an ad ready. A bought "remove ads" turns interstitials off.
/// </summary>
public class AdsManager : SingletonMono<AdsManager>
{
    /// <summary>
    /// A handler stops asking its network for ads after this many failed loads.
    /// </summary>
    public const int LIMIT_FAIL_LOAD = 3;

    /// <summary>
    /// Coins a rewarded video pays when ShowReward was asked to pay coins.
    /// </summary>
    public const int REWARD_COINS = 10;

    /// <summary>
    /// Runs once when the player has earned the reward of the video being shown, then clears.
    /// </summary>
    public static UnityAction act;

    public AdMobHandler adMob;
    public FbAdsHandler fbAds;
    public InMobiHandler inMobi;

    private bool _rewardCoins;
    private StatusRewarderAds _rewardStatus;

    private void Start()
    {
        if (adMob != null)
        {
            adMob.InitService();
        }
        if (fbAds != null)
        {
            fbAds.InitService();
        }
        if (inMobi != null)
        {
            inMobi.InitService();
        }
    }

    public bool IsRewardAvailable()
    {
        return (adMob != null && adMob.IsReWardAvailable())
            || (fbAds != null && fbAds.IsReWardAvailable())
            || (inMobi != null && inMobi.IsRewardAvailable());
    }

    public void ShowInterstitial()
    {
        if (DataManager.GetBool(SaveTag.isBuyRemoveAds, false))
        {
            return;
        }
        if (adMob != null && adMob.interstitialLoaded)
        {
            adMob.ShowInterstitial();
        }
        else if (fbAds != null && fbAds.interstitialLoaded)
        {
            fbAds.ShowInterstitial();
        }
        else if (inMobi != null && inMobi.interstitialLoaded)
        {
            inMobi.ShowInterstitial();
        }
        else
        {
            Debug.Log("AdsManager: no interstitial ready");
        }
    }

    /// <summary>
    /// Shows a rewarded video. rewardCoins makes the reward also pay REWARD_COINS; act runs on the
    /// reward either way. With no video ready nothing is shown and act waits for a later reward.
    /// </summary>
    public void ShowReward(bool rewardCoins, StatusRewarderAds status = StatusRewarderAds.none)
    {
        _rewardCoins = rewardCoins;
        _rewardStatus = status;
        if (adMob != null && adMob.IsReWardAvailable())
        {
            adMob.ShowRewardBasedVideo();
        }
        else if (fbAds != null && fbAds.IsReWardAvailable())
        {
            fbAds.ShowRewardBasedVideo();
        }
        else if (inMobi != null && inMobi.IsRewardAvailable())
        {
            inMobi.ShowRewardBasedVideo();
        }
        else
        {
            Debug.Log("AdsManager: no rewarded video ready (" + _rewardStatus + ")");
        }
    }

    /// <summary>
    /// Called by a network handler when the player has watched a rewarded video to its end.
    /// </summary>
    public void RewardUser()
    {
        if (_rewardCoins)
        {
            _rewardCoins = false;
            SingletonMono<CoinManager>.Instance.AddCoin(REWARD_COINS, false);
        }
        UnityAction reward = act;
        act = null;
        if (reward != null)
        {
            reward();
        }
    }

    public void HideBanner()
    {
        if (adMob != null)
        {
            adMob.HideBanner();
        }
        if (fbAds != null)
        {
            fbAds.HideBanner();
        }
        if (inMobi != null)
        {
            inMobi.HideBanner();
        }
    }
}
