/// <summary>
/// Offers the player a rewarded video at the end of the tutorial, when a network has one ready.
/// </summary>
public class Ads : Singleton<Ads>
{
    public void checkAndShowRewardAds()
    {
        AdsManager ads = SingletonMono<AdsManager>.Instance;
        if (ads != null && ads.IsRewardAvailable())
        {
            ads.ShowReward(true);
        }
    }
}
