/*
 * Popup for an incoming discover invite, built from a contact id passed as show data. The call
 * button looks up the contact and, when found, opens the video-call popup. The add and decline
 * buttons both end by closing the popup and removing the invite from DiscoverManager.
 */
using Zalvevik.Common.Popup;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class CallDiscoverPopup : BasePopup
{
    [SerializeField] private DiscoverCell discoverCell;
    [SerializeField] private Button btnCall;
    [SerializeField] private Button btnDecline;
    [SerializeField] private Button btnAdd;

    private string _contactId;

    public override string PopupName => "CallDiscover";

    protected override void OnShow(object data)
    {
        base.OnShow(data);

        // Show data must be the contact id string; a value of another type makes this cast throw.
        _contactId = (string)data;

        discoverCell.SetIsPopup(true);
        discoverCell.SetData(_contactId);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        btnCall.onClick.AddListener(BtnCall_Click);
        btnDecline.onClick.AddListener(BtnDecline_Click);
        btnAdd.onClick.AddListener(BtnAdd_Click);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        btnCall.onClick.RemoveListener(BtnCall_Click);
        btnDecline.onClick.RemoveListener(BtnDecline_Click);
        btnAdd.onClick.RemoveListener(BtnAdd_Click);
    }

    private void BtnAdd_Click()
    {
        // The popup closes and the invite is dropped whatever value the add-friend callback
        // reports.
        Controller.Instance.SendAddFriend(_contactId, (bool complete) =>
        {
            HidePopupSelf();
            DiscoverManager.Instance.RemoveDiscoverInvite(_contactId);
        });
    }

    private void BtnDecline_Click()
    {
        // Declining only closes and drops the invite; no add-friend request is sent.
        HidePopupSelf();
        DiscoverManager.Instance.RemoveDiscoverInvite(_contactId);
    }

    private void BtnCall_Click()
    {
        ContactStorage.Instance.GetContact(_contactId, (ContactData contact) =>
        {
            // The lookup answers through a callback, so the popup is checked before use; a null
            // contact leaves it open.
            if (GameUtils.IsAlive(this))
            {
                if (contact != null)
                {
                    PopupManager.Instance.ShowPopup("CallVideo", CallVideoPopup.BuildData(contact, true, true), 0f);
                    HidePopupSelf();
                }
            }
        });
    }
}
