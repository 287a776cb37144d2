using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin shop panel of the rhythm game. It shows the player's coins when it opens; the back key
/// closes it.
/// </summary>
public class ShopNotePanel : SingletonMono<ShopNotePanel>
{
    private const float FADE_TIME = 0.2f;

    public GameObject panel;
    public Text coinTxt;

    /// <summary>
    /// Opens the shop; isEffect fades the dimming in rather than showing it at once.
    /// </summary>
    public void Active(bool isEffect = true)
    {
        coinTxt.text = SingletonMono<CoinManager>.Instance.GetCoin().ToString();
        if (BlackPanel._instance != null)
        {
            if (isEffect)
            {
                BlackPanel.ActiveAndFade(FADE_TIME);
            }
            else
            {
                BlackPanel.Active();
            }
        }
        panel.SetActive(true);
        GameManager.hasOtherPopupShown = true;
        GameManager.OnBackButtonPressed = Stop;
    }

    public void Stop()
    {
        if (!panel.activeSelf)
        {
            return;
        }
        panel.SetActive(false);
        GameManager.hasOtherPopupShown = false;
        if (BlackPanel._instance != null)
        {
            BlackPanel.Stop();
        }
    }
}
