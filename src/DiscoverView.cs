/*
 * Drives the discover screen. On init it refreshes the free countdown, logs a tracking event, and
 * shows a notification-permission popup if the first request is still pending. A static string
 * event, raised elsewhere with a contact id, opens a chat popup for that contact. The send button
 * then posts an invite with the typed message through DiscoverManager and closes the popup. The id
 * stored when the popup opens is the one used on send, so the popup must open before its message
 * can go out.
 */
using Zalvevik.Common;
using Zalvevik.Common.Popup;
using DG.Tweening;
using GameSparks.Api.Responses;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DiscoverView : BaseView
{
    private static bool _warnning = true;
    /// <summary>
    /// Static, so every instance shares it. It starts as an empty handler, so it can be invoked
    /// while no view is subscribed.
    /// </summary>
    public static Action<string> OnGetInfoDiscover = (a) => { };

    [Header("Notification")]
    [SerializeField] private GameObject popupNotification;
    [SerializeField] private Button btnRequestNotification;
    [SerializeField] private Button btnClosePopupNoti;

    [SerializeField]private GameObject popupChatMessage;
    [SerializeField]private Button btnSendMessage;
    [SerializeField]private Button btnExitChatMessage;
    [SerializeField]private AvatarBox avatarBox;
    [SerializeField]private InputField inputFieldMessage; 

    /// <summary>
    /// Id from the last OnGetInfoDiscover call. The send button reads it.
    /// </summary>
    private string currentID;

    protected override void OnActive()
    {
        base.OnActive();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        btnSendMessage.onClick.AddListener(BtnSendDiscoverMessager);
        btnExitChatMessage.onClick.AddListener(BtnExitMessage);

        // Each view subscribes here and unsubscribes in OnRemoveEvent; a removed view left
        // subscribed would still react to the static event.
        OnGetInfoDiscover += DiscoverView_OnGetInfoDiscover; 
    }
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        btnSendMessage.onClick.RemoveListener(BtnSendDiscoverMessager);
        btnExitChatMessage.onClick.RemoveListener(BtnExitMessage);

        OnGetInfoDiscover -= DiscoverView_OnGetInfoDiscover;
    }

    protected override void OnInit()
    {
        base.OnInit();
        
        DiscoverManager.Instance.UpdateFreeCoundown();
        UpdateFreeTime();

        AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.DISCOVER); 

        //check permission notification
        if (PermissionManager.Instance._firstRequestNotification)
        {
            popupNotification.SetActive(true);
            // Listeners are cleared before adding so that repeated init does not stack duplicate
            // handlers. Both buttons lead to the same handler, so closing the popup also requests
            // the permission.
            btnRequestNotification.onClick.RemoveAllListeners();
            btnClosePopupNoti.onClick.RemoveAllListeners();
            btnRequestNotification.onClick.AddListener(HandleCallRequestPermissionNotification);
            btnClosePopupNoti.onClick.AddListener(HandleCallRequestPermissionNotification);   
        }
        else
        {
            popupNotification.SetActive(false);
        }
    }

    private void DiscoverView_OnGetInfoDiscover(string id)
    {
        // The id is stored at once, but the popup opens only when the contact lookup calls back.
        currentID = id;
        ContactStorage.Instance.GetContact(id, (ContactData contact) =>
        {
            popupChatMessage.SetActive(true);
            avatarBox.UpdateData(contact.id, contact.avatarURL);
            inputFieldMessage.text = string.Empty;
        });
    }

    private void BtnSendDiscoverMessager()
    {
        // The callback closes the popup and notifies DiscoverCell without checking isComplete.
        DiscoverManager.Instance.SendInviteDiscover(currentID, inputFieldMessage.text, (bool isComplete) => 
        {
            popupChatMessage.SetActive(false);
            DiscoverCell.OnSendCompleteMessage.Invoke();
        });
    }

    private void BtnExitMessage()
    {
        popupChatMessage.SetActive(false);
    }

    public void BtnDiscover_Click()
    {

    }

    private void UpdateFreeTime()
    {

    }

    public void HandleCallRequestPermissionNotification()
    {
        PermissionManager.Instance.CallFirstRequestPermissionNotification();
        popupNotification.SetActive(false);
        NotificationManager.Instance.TurnOn();
    }
}
