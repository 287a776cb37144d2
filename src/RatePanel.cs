using UnityEngine;

/// <summary>
/// The "rate this game" panel; Stop closes it.
/// </summary>
public class RatePanel : SingletonMono<RatePanel>
{
    public GameObject panel;

    public void Stop()
    {
        panel.SetActive(false);
    }
}
