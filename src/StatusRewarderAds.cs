/// <summary>
/// Holds only none, which is 0 and so also the type's default.
/// </summary>
public enum StatusRewarderAds
{
    none
}
