/// <summary>
/// Counts three kinds of events and shows an interstitial ad when a counter reaches its limit of 5,
/// 8 or 20. Each setter stores the value, and on reaching the limit it shows the ad and resets the
/// counter to zero through the property.
/// </summary>
[System.Serializable]
public class RuleShowAds
{

    public int countShowAdsCaseA;

    public int CountShowAdsCaseA
    {
        get
        {
            return countShowAdsCaseA;
        }
        set
        {
            countShowAdsCaseA = value;

            if (countShowAdsCaseA >= 5)
            {
                SingletonMono<AdsManager>.Instance.ShowInterstitial();
                // Resetting through the property runs the setter again with 0, which is below the
                // limit, so the recursion stops after one step; writing the public field directly
                // skips the check.
                CountShowAdsCaseA = 0;
            }
        }
    }

    public int countShowAdsCaseB;

    public int CountShowAdsCaseB
    {
        get
        {
            return countShowAdsCaseB;
        }
        set
        {
            countShowAdsCaseB = value;

            if (countShowAdsCaseB >= 8)
            {
                SingletonMono<AdsManager>.Instance.ShowInterstitial();
                CountShowAdsCaseB = 0;
            }
        }
    }

    public int countShowAdsCaseC;

    public int CountShowAdsCaseC
    {
        get
        {
            return countShowAdsCaseC;
        }
        set
        {
            countShowAdsCaseC = value;

            if (countShowAdsCaseC >= 20)
            {
                SingletonMono<AdsManager>.Instance.ShowInterstitial();
                CountShowAdsCaseC = 0;
            }
        }
    }
}
