using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A transparent full-screen blocker drawn over everything, which takes the taps while a scene
/// change or a reward runs. A tap on it calls the handler given to Active.
/// </summary>
public static class IgnorePanel
{
    private static Button _button;
    private static Action _onTouch;

    public static void Active(Action onTouch = null)
    {
        if (_button == null)
        {
            Create();
        }
        _onTouch = onTouch;
        _button.gameObject.SetActive(true);
    }

    public static void Stop()
    {
        _onTouch = null;
        if (_button != null)
        {
            _button.gameObject.SetActive(false);
        }
    }

    private static void Create()
    {
        GameObject panel = new GameObject("IgnorePanel");
        UnityEngine.Object.DontDestroyOnLoad(panel);
        Canvas canvas = panel.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = short.MaxValue;
        Image image = panel.AddComponent<Image>();
        image.color = new Color(0f, 0f, 0f, 0f);
        _button = panel.AddComponent<Button>();
        _button.onClick.AddListener(OnTouch);
    }

    private static void OnTouch()
    {
        if (_onTouch != null)
        {
            _onTouch();
        }
    }
}
