/*
 * Row view for one pending friend request, keyed by contact id. SetData looks up the contact for
 * its name and avatar, then rebinds the accept and deny buttons. Taps raise static events that
 * carry the id.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class FriendRequestCollectionRow : EnhancedScrollerCellView
{
    public delegate void AcceptFriendAction(string data);
    public static event AcceptFriendAction acceptFriendClicked;
    public delegate void DenyFriendAction(string data);
    public static event DenyFriendAction denyFriendClicked;
    public Button acceptBtn;
    public Button denyBtn;
    public Text nameTxt;
    public AvatarBox avatarImg;
    public GameObject nofiObj;
    private string _contactId;

    /// <summary>
    /// The view controller uses this value from the prefab as every row's size.
    /// </summary>
    public float Height = 266f;

    private void Awake()
    {
    }

    public void SetData(string contactId)
    {
        _contactId = contactId;
        ContactStorage.Instance.GetContact(_contactId, (ContactData contact) =>
        {
            // The lookup answers through a callback, so the row is checked with GameUtils.IsAlive
            // and null contacts are skipped before the UI is touched.
            if (!GameUtils.IsAlive(this) || contact == null)
                return;
            // A recycled row may already hold a newer id, so a late answer for an older id is
            // ignored.
            if (contact.id == _contactId)
            {
                nameTxt.text = contact.name;
                avatarImg.UpdateData(contact.id, contact.avatarURL);
            }
        });
        acceptBtn.onClick.RemoveAllListeners();
        acceptBtn.onClick.AddListener(onAcceptClick);
        denyBtn.onClick.RemoveAllListeners();
        denyBtn.onClick.AddListener(onDenyClick);
    }

    void onAcceptClick()
    {
        // The sound plays only when the event has a subscriber.
        if (acceptFriendClicked != null)
        {
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
            acceptFriendClicked(_contactId);
        }
    }

    void onDenyClick()
    {
        if (denyFriendClicked != null)
        {
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
            denyFriendClicked(_contactId);
        }
    }
}
