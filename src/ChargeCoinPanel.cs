using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player to pay coins (or watch a video) for something: a title, a text and a "yes"
/// button that runs the caller's action and closes the panel.
/// </summary>
public class ChargeCoinPanel : MonoBehaviour
{
    public Text titleTxt;
    public Text contentTxt;
    public Button yesBtn;
    public Button closeBtn;

    private Action _onYes;

    private void Awake()
    {
        yesBtn.onClick.AddListener(OnYes);
        closeBtn.onClick.AddListener(OnClose);
    }

    public void Open(string title, string content, Action onYes)
    {
        titleTxt.text = title;
        contentTxt.text = content;
        _onYes = onYes;
        gameObject.SetActive(true);
    }

    public void OnClose()
    {
        _onYes = null;
        gameObject.SetActive(false);
    }

    private void OnYes()
    {
        Action onYes = _onYes;
        OnClose();
        if (onYes != null)
        {
            onYes();
        }
    }
}
