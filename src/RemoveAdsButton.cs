/// <summary>
/// The "remove ads" purchase button; it is hidden once the player has bought it.
/// </summary>
public class RemoveAdsButton : SingletonMono<RemoveAdsButton>
{
    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
