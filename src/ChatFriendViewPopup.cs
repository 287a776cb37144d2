/*
 * Chat popup for one contact. OnShow reads the contact from the Hashtable that BuildData makes,
 * loads up to 50 stored messages into listDataChat, and feeds that list to an EnhancedScroller
 * through the delegate methods. The list starts with one profile entry, stored history is inserted
 * just below it, and live or sent messages are appended at the end, after which the view jumps to
 * the bottom. Pulling past the top pages in older history using the lastID cursor. In the editor,
 * input comes from the InputField and the Return key; on devices it comes from a polled
 * TouchScreenKeyboard, which also slides the list up.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Zalvevik.Common.Popup;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class ChatFriendViewPopup : BasePopup, IEnhancedScrollerDelegate
{
    private const string CONTACT_KEY = "Contact";
    private const int MESSAGE_LIMIT = 50;
    /// <summary>
    /// When the list holds more than this many entries, counting the profile entry, opening the
    /// keyboard slides the list up; shorter conversations stay where they are.
    /// </summary>
    private const int MESSAGE_PUSH_SCROLL = 7;
    /// <summary>
    /// Paging cursor: the ID of the last row of the latest fetch, passed back to GetByPlayerID for
    /// the next page.
    /// </summary>
    private int lastID;
    public Button chatBtn;
    public Button callVideoBtn;
    public Button closeBtn;
    public InputField InputChat;
    public GameObject loadingPanel;

    private TouchScreenKeyboard virtualKeyboard;

    public EnhancedScroller TableView;
    public ChatFriendCollectionRow MyChatCellPrefab;
    public ChatFriendCollectionRow OthersChatCellPrefab;
    public ProfileChatCell CellInfo;
    private List<ChatData> listDataChat = new List<ChatData>();
    public ScrollRect _scrollRect;
    public Text nameTxt;
    public ExpireChatBox _expireChatBox;
    public GameObject _messageExpireChatBox;

    public override string PopupName
    {
        get
        {
            return "ChatFriend";
        }
    }

    public enum ChatDataType
    {
        Chat,
        Contact
    }

    /// <summary>
    /// One scroller row, either a chat message or the profile header. Height is the cell size given
    /// to the scroller: fixed at 1200 for the header and computed by UpdateHeight for messages.
    /// </summary>
    public class ChatData
    {
        public ChatFriendData chatFriendData;
        public ContactData contactData;
        public ChatDataType type;
        public float Height;

        public ChatData(ChatFriendData chatFriendData)
        {
            this.chatFriendData = chatFriendData;
            type = ChatDataType.Chat;
        }

        public ChatData(ContactData contactData)
        {
            this.contactData = contactData;
            type = ChatDataType.Contact;
            Height = 1200;
        }
    }

    System.Action<ContactData> callback;
    bool isHasChat;
    ContactData _contactData;

    /// <summary>
    /// OnShow expects exactly this shape, a Hashtable whose CONTACT_KEY entry is the ContactData to
    /// chat with.
    /// </summary>
    public static System.Collections.Hashtable BuildData(ContactData contactData)
    {
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        hashtable.Add(CONTACT_KEY, contactData);
        return hashtable;
    }

    private void Awake()
    {
        // Set in Awake so the scroller has its data source before OnShow calls ReloadData.
        TableView.Delegate = this;
    }

    protected override void OnInit()
    {
        base.OnInit();
        // The three prefabs are templates passed to scroller.GetCellView; they stay hidden, and
        // each recycled cell is activated in GetCellView.
        MyChatCellPrefab.gameObject.SetActive(false);
        OthersChatCellPrefab.gameObject.SetActive(false);
        CellInfo.gameObject.SetActive(false);
        // Remembers the list's resting y so FxTurnOffKeyBoard can slide it back after the keyboard
        // closes.
        _scrollAnchorPosY = (_scrollRect.transform as RectTransform).anchoredPosition.y;
        // On devices text comes from TouchScreenKeyboard, so the field is hidden there.
        if (!Application.isEditor)
        {
            InputChat.gameObject.SetActive(false);
        }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        chatBtn.onClick.AddListener(OpenVirtualKeyboard);
        closeBtn.onClick.AddListener(onCloseClick);
        callVideoBtn.onClick.AddListener(onCallVideoClick);
        // Each listener added here is removed in OnRemoveEvent using the same delegate, so showing
        // the popup again does not stack handlers.
        InputChat.onEndEdit.AddListener(OnEndEditHandler);

        MessageManager.Instance.receiverMessageChat.AddListener(OnReceiverMessageChatHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        chatBtn.onClick.RemoveListener(OpenVirtualKeyboard);
        closeBtn.onClick.RemoveListener(onCloseClick);
        callVideoBtn.onClick.RemoveListener(onCallVideoClick);
        InputChat.onEndEdit.RemoveListener(OnEndEditHandler);

        MessageManager.Instance.receiverMessageChat.RemoveListener(OnReceiverMessageChatHandler);
    }

    void OnEndEditHandler(string text)
    {
        // Acts only outside the editor; in the editor, OnGUI does the sending on Return.
        if (!Application.isEditor)
        {
            SendText(text);
            FxTurnOffKeyBoard();
        }
    }

    void SendText(string text)
    {
        // Empty text is ignored. The message is shown at once through RefreshChat, then passed to
        // MessageManager with no completion callback.
        if (!string.IsNullOrEmpty(text))
        {
            ChatFriendData data = new ChatFriendData();
            data.UserIdChat = _contactData.id;
            data.Content = text;
            data.IsOther = false;
            RefreshChat(data);
            MessageManager.Instance.RequestSendChat(data, null);
        }
    }

    void OnReceiverMessageChatHandler(ChatFriendData data)
    {
        // RefreshChat drops messages from other contacts, but the unread reset below always
        // targets the open contact.
        RefreshChat(data);
        MessageManager.Instance.ResetUnread(_contactData.id);
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        System.Collections.Hashtable hash = data as System.Collections.Hashtable;
        _contactData = hash[CONTACT_KEY] as ContactData;
        // Non-friends get 260 of top padding instead of 50, leaving room for the expire box. The
        // same RectOffset goes to both the scroller and its content layout group so the two agree.
        _isFriend = FriendManager.Instance.IsFriend(_contactData.id);
        if (_isFriend)
        {
            TableView.padding = new RectOffset(0, 0, 50, 50);
            (TableView.ScrollRect.content.GetComponent<VerticalLayoutGroup>()).padding = TableView.padding;
            _expireChatBox.gameObject.SetActive(false);
        }
        else
        {
            TableView.padding = new RectOffset(0, 0, 260, 50);
            (TableView.ScrollRect.content.GetComponent<VerticalLayoutGroup>()).padding = TableView.padding;
            _expireChatBox.gameObject.SetActive(true);
            // Starts the countdown from DiscoverManager's remaining time for this contact, then
            // clears its new-invite mark.
            _expireChatBox.SetData(DiscoverManager.Instance.GetRemainTime(_contactData.id));
            DiscoverManager.Instance.RemoveNewInvite(_contactData.id);
        }

        MessageManager.Instance.ResetUnread(_contactData.id);
        FxTurnOffKeyBoard();
        // Reset on every show; only RefreshChat sets it, and it decides whether closing invokes
        // the callback.
        isHasChat = false;
        nameTxt.text = _contactData.name;
        // LoadChatLog rebuilds listDataChat from storage, and Reload then redraws and jumps to the
        // newest message.
        LoadChatLog();
        Reload();
    }

    public void RefreshChat(ChatFriendData data)
    {
        // Live messages go to the end of the list, unlike stored history, which
        // AddElementDataSource inserts near the top.
        if (data.UserIdChat == _contactData.id)
        {
            ChatData chatData = new ChatData(data);
            UpdateHeight(chatData);
            listDataChat.Add(chatData);
            isHasChat = true;
            this.Reload();
        }
    }

    public void Reload()
    {
        TableView.ReloadData();
        ScrollToEnd();
    }

    void ScrollToEnd()
    {
        // In a vertical ScrollRect a normalized y of 0 is the bottom, where the newest message
        // sits.
        _scrollRect.normalizedPosition = new Vector2(0, 0);
    }

    void UpdateHeight(ChatData data)
    {
        switch (data.type)
        {
            case ChatDataType.Contact:
                break;
            case ChatDataType.Chat:
                data.chatFriendData.IsNewMsg = false;
                float w;
                if (!data.chatFriendData.IsOther)
                {
                    w = MyChatCellPrefab.contentTxt.GetComponent<RectTransform>().rect.width;
                    // Height is the text height times 1.2, plus 52, with a floor of 120. A text
                    // height of 40 gives 40*1.2+52 = 100, which is raised to 120; a text height of
                    // 100 gives 172.
                    data.Height = Utilities.CalculateLineHeight(MyChatCellPrefab.contentTxt, data.chatFriendData.Content, 500, 40);
                    data.Height *= 1.2f;
                    data.Height += 52;
                    if (data.Height < 120)
                    {
                        data.Height = 120;
                    }
                }
                else
                {
                    w = OthersChatCellPrefab.contentTxt.GetComponent<RectTransform>().rect.width;
                    data.Height = Utilities.CalculateLineHeight(OthersChatCellPrefab.contentTxt, data.chatFriendData.Content, 500, 40);
                    data.Height *= 1.2f;
                    data.Height += 52;
                    if (data.Height < 120)
                    {
                        data.Height = 120;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Called by the scroller for each visible row. The prefab used depends on the entry type and,
    /// for messages, on which side sent it.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var data = listDataChat[dataIndex];
        if(data.type == ChatDataType.Contact)
        {
            ProfileChatCell cell = scroller.GetCellView(CellInfo) as ProfileChatCell;
            cell.gameObject.SetActive(true);
            cell.SetData(data.contactData.id);
            return cell;
        }
        else if (data.type == ChatDataType.Chat)
        {
            ChatFriendCollectionRow cell = null;
            if (!data.chatFriendData.IsOther)
            {
                cell = scroller.GetCellView(MyChatCellPrefab) as ChatFriendCollectionRow;
                cell.gameObject.SetActive(true);
                cell.SetData(data.chatFriendData, _contactData, false, false);
            }
            else
            {
                cell = scroller.GetCellView(OthersChatCellPrefab) as ChatFriendCollectionRow;
                cell.gameObject.SetActive(true);
                // For a message from the other side, the third SetData flag is true at index 1,
                // the first entry after the profile, or when the previous entry is the local
                // user's own message. It is false when the previous entry is also from the other
                // side.
                if (dataIndex > 1)
                {
                    if (!listDataChat[dataIndex - 1].chatFriendData.IsOther)
                    {
                        cell.SetData(data.chatFriendData, _contactData, true, false);
                    }
                    else
                    {
                        cell.SetData(data.chatFriendData, _contactData, false, false);
                    }
                }
                else
                {
                    if (dataIndex == 1)
                    {
                        cell.SetData(data.chatFriendData, _contactData, true, false);
                    }
                }
            }
            return cell;
        }

        return null;
    }

    /// <summary>
    /// Returns the stored Height, so UpdateHeight must run on a message before it enters the list.
    /// </summary>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        var data = listDataChat[dataIndex];
        return data.Height;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return listDataChat.Count;
    }

    /// <summary>
    /// Each stored row goes just below the profile entry at index 0, or to the front if there is no
    /// profile entry. A batch therefore ends up reversed: rows A, B, C from one fetch sit as C, B,
    /// A, and a later page lands above all earlier ones.
    /// </summary>
    void AddElementDataSource(string _msg, bool _isOther, ContactData contact)
    {
        ChatData chatData = new ChatData(new ChatFriendData()
        {
            UserIdChat = _contactData.id,
            Content = _msg,
            IsOther = _isOther
        });
        UpdateHeight(chatData);

        if (listDataChat.Count > 0)
        {
            if (listDataChat[0].type == ChatDataType.Contact)
            {
                listDataChat.Insert(1, chatData);
            }
            else
            {
                listDataChat.Insert(0, chatData);
            }
        }
        else
        {
            listDataChat.Add(chatData);
        }
    }

    private float _scrollAnchorPosY;
    private bool _isFriend;

    private bool _openVirtual;
    private bool _loadingPage;

    public void LoadChatLog()
    {
        // After this, index 0 holds the profile entry, which AddElementDataSource and GetCellView
        // rely on.
        listDataChat.Clear();
        listDataChat.Add(new ChatData(_contactData));

        ChatLogSystem.Instance.ConnectDatabase();

        // The first page passes int.MaxValue as the cursor; later pages pass lastID.
        List<ChatLogData> table = ChatLogSystem.Instance.GetByPlayerID(_contactData.id,
            int.MaxValue, MESSAGE_LIMIT);
        foreach (var item in table)
        {
            AddElementDataSource(item.Message, item.IsOther, _contactData);
        }

        if (table.Count - 1 >= 0)
            lastID = table[table.Count - 1].ID;
        // Assigned rather than added, so repeated shows replace the handler instead of stacking
        // it.
        TableView.scrollerScrolled = ScrollEvent;
    }

    IEnumerator LoadNextChatLog()
    {
        // The half-second wait spaces out page loads, while _loadingPage blocks further requests.
        yield return new WaitForSeconds(0.5f);
        List<ChatLogData> table = ChatLogSystem.Instance.GetByPlayerID(_contactData.id,
            lastID, MESSAGE_LIMIT);
        if (table.Count > 0)
        {
            foreach (var item in table)
            {
                AddElementDataSource(item.Message, item.IsOther, _contactData);
            }

            if (table.Count - 1 >= 0)
                lastID = table[table.Count - 1].ID;
            TableView.ReloadData();
            // After n rows are inserted at indices 1 to n, jumping to index n shows the newest row
            // of the new page, just above the messages that were visible before.
            TableView.JumpToDataIndex(table.Count);
        }
        // Cleared even when nothing was fetched, so pulling again retries.
        _loadingPage = false;
    }

    public void ScrollEvent(EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
        // A normalized y above 1 means the list was pulled past its top, which asks for older
        // messages, one page at a time.
        if (val.y > 1 && !_loadingPage)
        {
            _loadingPage = true;
            StartCoroutine(LoadNextChatLog());
        }
    }

    void onCloseClick()
    {
        // The callback runs only if at least one message was added during this showing.
        if (isHasChat && callback != null)
        {
            callback(_contactData);
        }
        HidePopupSelf();
    }

    void onCallVideoClick()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        PopupManager.Instance.ShowPopup("CallVideo", CallVideoPopup.BuildData(_contactData, true));
    }

    void OnGUI()
    {
        if (Application.isEditor)
        {
            // Editor path: Return pressed while the focused field has text sends that text and
            // clears the field.
            if (InputChat.isFocused && InputChat.text != string.Empty && Input.GetKey(KeyCode.Return))
            {
                SendText(InputChat.text);
                InputChat.text = string.Empty;
            }
        }
    }

    private void Update()
    {
        if (!Application.isEditor)
        {
            if (virtualKeyboard != null)
            {
                if (virtualKeyboard.status == TouchScreenKeyboard.Status.Done)
                {
                    var str = virtualKeyboard.text;
                    // Text longer than 200 characters is cut to its first 200 before sending.
                    if (str.Length > 200)
                        str = str.Substring(0, 200);
                    SendText(str);
                    virtualKeyboard.text = string.Empty;
                    FxTurnOffKeyBoard();
                    virtualKeyboard = null;
                }
                else if (virtualKeyboard.status == TouchScreenKeyboard.Status.Canceled)
                {
                    // Canceled and LostFocus both discard the text, slide the list back, and drop
                    // the keyboard reference so polling stops.
                    FxTurnOffKeyBoard();
                    virtualKeyboard = null;
                }
                else if (virtualKeyboard.status == TouchScreenKeyboard.Status.LostFocus)
                {
                    FxTurnOffKeyBoard();
                    virtualKeyboard = null;
                }
            }
        }
        // The expire message shows only for non-friends, and only while
        // ProfileChatCell.ShowProfile is true.
        _messageExpireChatBox.SetActive(!_isFriend && ProfileChatCell.ShowProfile);
    }

    private void OpenVirtualKeyboard()
    {
        virtualKeyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
        if (listDataChat.Count > MESSAGE_PUSH_SCROLL)
        {
            FxTurnOnKeyBoard();
        }
    }

    private void FxTurnOnKeyBoard()
    {
        RectTransform rect = _scrollRect.transform as RectTransform;
        // Animates the anchored y to half the list's own height over 0.4 s after a 0.5 s delay; a
        // list 1600 high moves to 800.
        rect.DOAnchorPosY(rect.rect.height / 2, 0.4f).SetDelay(0.5f);
    }

    private void FxTurnOffKeyBoard()
    {
        RectTransform rect = _scrollRect.transform as RectTransform;
        rect.DOAnchorPosY(_scrollAnchorPosY, 0.4f).SetDelay(0.5f);
    }
}
