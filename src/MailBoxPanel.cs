using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The feedback mail box of the older menu: the player writes a message and the device's mail
/// app opens with it, addressed to mailAddress.
/// </summary>
public class MailBoxPanel : SingletonMono<MailBoxPanel>
{
    private const string SUBJECT = "Feedback";

    public GameObject panel;
    public InputField inputContent;
    public Button btnSend;
    public Button btnClose;
    /// <summary>
    /// Set in the scene; an empty address lets the mail app ask for one.
    /// </summary>
    public string mailAddress = string.Empty;

    void Start()
    {
        btnSend.onClick.AddListener(OnSend);
        btnClose.onClick.AddListener(OnClose);
    }

    public void Active()
    {
        inputContent.text = string.Empty;
        panel.SetActive(true);
    }

    void OnSend()
    {
        if (string.IsNullOrEmpty(inputContent.text.Trim()))
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        Application.OpenURL("mailto:" + mailAddress
            + "?subject=" + Uri.EscapeDataString(SUBJECT)
            + "&body=" + Uri.EscapeDataString(inputContent.text));
        OnClose();
    }

    void OnClose()
    {
        Sounds.PlaySound(SoundAudio.ExitPanel);
        panel.SetActive(false);
    }
}
