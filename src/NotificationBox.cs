/*
 * Shows or hides a "new" marker depending on whether there are discover invites, unread messages
 * or friend requests. It recomputes on init and whenever any of the three managers raises its
 * update event. Subscriptions are added in OnAddEvent and removed in OnRemoveEvent.
 */
using UnityEngine;
using Zalvevik.Common;

public class NotificationBox : BaseView
{
    [SerializeField]
    private GameObject _newObject;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        DiscoverManager.Instance.UpdateNewInviteHandler += DiscoverManager_UpdateNewInviteHandler;
        FriendManager.Instance.UpdateRequestFriendHandler.AddListener(FriendManager_UpdateRequestFriendHandler);
        MessageManager.Instance.UpdateUnreadHandler.AddListener(MessageManager_UpdateUnreadHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        DiscoverManager.Instance.UpdateNewInviteHandler -= DiscoverManager_UpdateNewInviteHandler;
        FriendManager.Instance.UpdateRequestFriendHandler.RemoveListener(FriendManager_UpdateRequestFriendHandler);
        MessageManager.Instance.UpdateUnreadHandler.RemoveListener(MessageManager_UpdateUnreadHandler);
    }

    protected override void OnInit()
    {
        base.OnInit();
        UpdateContent();
    }

    private void MessageManager_UpdateUnreadHandler()
    {
        UpdateContent();
    }

    private void FriendManager_UpdateRequestFriendHandler()
    {
        UpdateContent();
    }

    private void DiscoverManager_UpdateNewInviteHandler()
    {
        UpdateContent();
    }

    private void UpdateContent()
    {
        // Sources are checked in order and checking stops at the first one that reports something.
        // The marker is hidden only when all three report nothing.
        bool hasnew = false;

        hasnew = DiscoverManager.Instance.HasAnyNewInvite();
        if (!hasnew)
        {
            hasnew = MessageManager.Instance.HasUnread();
            if (!hasnew)
            {
                hasnew = FriendManager.Instance.HasFriendRequest();
            }
        }

        if (hasnew)
        {
            _newObject.SetActive(true);
        }
        else
        {
            _newObject.SetActive(false);
        }
    }
}
