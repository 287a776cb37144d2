/*
 * Shows the "CallVideo" popup for an incoming friend call after a short delay, and hides it when
 * the call is denied.
 */
using Zalvevik.Common.Popup;
using UnityEngine;

public class ReceiveCall : BaseView
{
    /// <summary>
    /// Static, so all instances share it. A denial during the delay clears it, and the pending
    /// popup is then skipped.
    /// </summary>
    private static bool show = false;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        FriendManager.Instance.receiverFriendCallHandler += OnreceiverFriendCallHandler;
        FriendManager.Instance.denyFriendCall.AddListener(FriendManager_denyFriendCall);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        FriendManager.Instance.receiverFriendCallHandler -= OnreceiverFriendCallHandler;
        FriendManager.Instance.denyFriendCall.RemoveListener(FriendManager_denyFriendCall);
    }

    private void FriendManager_denyFriendCall(ContactData contact)
    {
        show = false;
        PopupManager.Instance.HidePopup("CallVideo");
    }

    private void OnreceiverFriendCallHandler(ContactData data, bool isLimit)
    {
        show = true;
        // The flag is read when the 0.5 delay ends, not when the call is scheduled.
        GameUtils.RunDelay(this,() =>  
        {
            if (show)
            {
                PopupManager.Instance.ShowPopup("CallVideo", CallVideoPopup.BuildData(data, false, isLimit));
            }
        }, 0.5f);
    }
}
