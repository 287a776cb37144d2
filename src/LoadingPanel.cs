using UnityEngine;

/// <summary>
/// The busy overlay shown while a song loads.
/// </summary>
public class LoadingPanel : SingletonMono<LoadingPanel>
{
    public GameObject panel;

    public void Show()
    {
        panel.SetActive(true);
    }

    public void Stop()
    {
        panel.SetActive(false);
    }
}
