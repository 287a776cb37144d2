using UnityEngine;

/// <summary>
/// The top-chart songs panel; chargeCoinPanel holds its ChargeCoinPanel.
/// </summary>
public class TopChartMusicPanel : SingletonMono<TopChartMusicPanel>
{
    public GameObject panel;
    public GameObject chargeCoinPanel;

    public void onExit()
    {
        panel.SetActive(false);
        GameManager.hasOtherPopupShown = false;
    }
}
