/*
 * A scroller cell showing one contact's name, avatar, flag, last message and unread badge. SetData
 * stores the id and fetches the contact asynchronously. While enabled, the row listens to
 * MessageManager and refreshes its badge on new messages or unread changes. A click raises the
 * static rowContactClicked event with the id.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine;

public class ContactCollectionRow : EnhancedScrollerCellView
{
    public AvatarBox avatarImg;
    public Image countryImg;
    public Button btn;
    public Text nameTxt;
    public Text messageLastTxt;
    public GameObject nofiObj;
    public Text notiTxt;
    /// <summary>
    /// Static, so every row shares one subscriber list and a click from any row reaches the same
    /// handlers.
    /// </summary>
    public static event RowContactAction rowContactClicked;
    public delegate void RowContactAction(string data);
    private string _contactId;
    /// <summary>
    /// Subscribing only while enabled stops an inactive row from reacting to message events.
    /// </summary>
    void OnEnable()
    {
        MessageManager.Instance.receiverMessageChat.AddListener(OnreceiverMessageChatHandler);
        MessageManager.Instance.UpdateUnreadHandler.AddListener(OnUpdateUnreadHandler);
    }
    void OnDisable()
    {
        MessageManager.Instance.receiverMessageChat.RemoveListener(OnreceiverMessageChatHandler);
        MessageManager.Instance.UpdateUnreadHandler.RemoveListener(OnUpdateUnreadHandler);
    }
    void OnUpdateUnreadHandler()
    {
        onNewMessage(MessageManager.Instance.GetUnread(_contactId));
    }
    public void SetData(string contactId)
    {
        _contactId = contactId;
        ContactStorage.Instance.GetContact(_contactId, (contact) =>
        {
            // The contact arrives later, possibly after the row was rebound to another id or
            // destroyed, so stale or dead results are dropped.
            if (GameUtils.IsAlive(this) && contact != null && contact.id == _contactId)
            {
                nameTxt.text = contact.name;
                avatarImg.UpdateData(contact.id, contact.avatarURL);
                messageLastTxt.text = ChatLogSystem.Instance.GetMessageLastPlayerID(contact.id);
                countryImg.sprite = LoadIcons.Instance.GetFlag(contact.countryCode);
                onNewMessage(MessageManager.Instance.GetUnread(contact.id));
            }
        });
        // SetData runs again each time the cell is reused, so old click handlers are cleared first
        // to keep one per click.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(onRowClick);
    }

    void onRowClick()
    {
        // With no subscriber the click does nothing, not even the tap sound.
        if (rowContactClicked != null)
        {
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
            rowContactClicked(_contactId);
        }
    }
    void onNewMessage(int numberUnread)
    {
        // The badge shows for counts above zero; 4 shows "4", while 12 shows "9+".
        nofiObj.SetActive(numberUnread > 0 ? true : false);
        if (numberUnread > 0)
        {
            if (numberUnread > 9)
            {
                notiTxt.text = "9+";
            }
            else
            {
                notiTxt.text = numberUnread.ToString();
            }
        }
        messageLastTxt.text = ChatLogSystem.Instance.GetMessageLastPlayerID(this._contactId);
    }
    void OnreceiverMessageChatHandler(ChatFriendData chatData)
    {
        // Messages from other contacts are ignored by this row.
        if (this._contactId == chatData.UserIdChat)
        {
            onNewMessage(MessageManager.Instance.GetUnread(this._contactId));
        }
    }
}
