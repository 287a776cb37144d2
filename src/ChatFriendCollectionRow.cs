/*
 * Shows one chat message in a list row: the avatar, the original or translated text, and markers
 * for translation in progress or done. The typed SetData binds a message and a contact, hooks the
 * message's translation callback to this row, builds the UI and may start a translation. When
 * translated text arrives, TranslateCompleteHandler tells the row's owner, and the text changes
 * only once the row is bound again. OnDisable drops both references, so a re-enabled row needs a
 * new SetData.
 */
using UnityEngine;

public class ChatFriendCollectionRow : BaseCollectionRow
{
    public AvatarBox avatarImg;
    public UnityEngine.UI.Text contentTxt;

    ChatFriendData _chatFriendData;
    ContactData _contact;
    bool isContinueChat;

    [Header("Translate")]
    [SerializeField]
    GameObject _translateProcessingObject;

    [SerializeField]
    GameObject _translateCompleteObject;

    public System.Action TranslateCompleteHandler;

    /// <summary>
    /// Rows are filled only through the typed overload below; this base overload does nothing.
    /// </summary>
    public override void SetData(BaseDataCollectionRow data)
    {
        
    }

    private void OnDisable()
    {
        _chatFriendData = null;
        _contact = null;
    }

    public void SetData(ChatFriendData chatFriend, ContactData contact, bool isChatContinue =false,bool isTranslate =false)
    {
        _chatFriendData = chatFriend;
        _contact = contact;
        // Assigned, not added, so the message reports only to the row bound to it most recently.
        _chatFriendData.UpdateTranslateHandler = OnUpdateTranslateHandler;
        isContinueChat = isChatContinue;
        InitUIChat();

        // A translation is started only when the caller asks for it and the global translate
        // switch is on.
        if (isTranslate &&  VideoQuickMatchManager.Instance.TurnOnTranslate)
        {
            Translate();
        }
        else
        {
            if (_translateProcessingObject != null)
                _translateProcessingObject.SetActive(false);
        }

        contentTxt.alignment = TextAnchor.MiddleLeft;
    }

    /// <summary>
    /// The new text is not shown here; InitUIChat runs only from SetData, so the owner must rebind
    /// the row for it to appear.
    /// </summary>
    void OnUpdateTranslateHandler(string newcontent)
    {
        if (TranslateCompleteHandler != null)
            TranslateCompleteHandler();
    }

    void Translate()
    {
        if (_translateProcessingObject != null)
        {
            // The whole request is skipped when no progress object is assigned. Otherwise a
            // request starts only when there is no translated text yet and the message is not
            // already marked as translating.
            if (string.IsNullOrEmpty(_chatFriendData.TranslateText) && !_chatFriendData.IsTranslating)
            {
                _translateProcessingObject.SetActive(true);
                // The player's country code is passed as the target region.
                var region =PlayerManager.Instance.Player.countryCode;
                _chatFriendData.Translate(region);
            }
            else
                _translateProcessingObject.SetActive(false);
        }
    }

    void InitUIChat()
    {
        // The avatar appears only for the other party's messages in a continued chat.
        if (_chatFriendData.IsOther && isContinueChat)
        {
            if (avatarImg)
            {
                avatarImg.gameObject.SetActive(true);
                avatarImg.UpdateData(_contact.id, _contact.avatarURL);
            }
        }
        else
        {
            if (avatarImg)
            {
                avatarImg.gameObject.SetActive(false);
            }
        }

        // The translated text is shown only when the switch is on and a translation exists;
        // otherwise the original content is shown.
        if (!VideoQuickMatchManager.Instance.TurnOnTranslate || string.IsNullOrEmpty(_chatFriendData.TranslateText))
        {
            contentTxt.text = _chatFriendData.Content;
            if(_translateCompleteObject != null)
                _translateCompleteObject.SetActive(false);
        }
        else
        {
            contentTxt.text = _chatFriendData.TranslateText;
            if (_translateCompleteObject != null)
                _translateCompleteObject.SetActive(true);
        }
    }
}
