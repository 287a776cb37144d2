using System;
using UnityEngine;
using Zalvevik.Common.Popup;

/// <summary>
/// String shortcuts for the program's toasts and message/confirm popups.
/// </summary>
public static class Extension
{
    /// <summary>
    /// Shows the text as a toast; without a toast host in the scene it is only logged.
    /// </summary>
    public static void ShowAlert(this string message)
    {
        if (FaceConnect_Alert.Instance != null)
        {
            FaceConnect_Alert.Instance.ShowText(message);
        }
        else
        {
            Debug.Log("Alert: " + message);
        }
    }

    public static void Message(this string title, string content, Action onOk = null, float delay = 0f)
    {
        PopupManager.Instance.ShowPopup(BasePopupName.MESSAGE_POPUP, MessagePopup.BuildData(title, content, onOk), delay);
    }

    /// <summary>
    /// The handler gets true for OK and false for No.
    /// </summary>
    public static void Confirm(this string title, string content, Action<bool> handler, float delay = 0f)
    {
        PopupManager.Instance.ShowPopup(BasePopupName.CONFIRM_POPUP, ConfirmPopup.BuildData(title, content, handler), delay);
    }
}
