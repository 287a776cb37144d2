/*
 * Runs the screen for a live video call with one matched contact. OnInit reads the contact from
 * VideoQuickMatchManager and starts the keep-alive, cooldown and back-button coroutines; for
 * non-friends it also starts the face-check and time-limit coroutines. OnAddEvent wires button
 * clicks and the manager, Twilio, friend and ScriptMessage events, and OnRemoveEvent undoes every
 * one of those subscriptions. Server messages reach ReceiverMessage and are routed by ExtCode to
 * the game-invite, invite-response and like handlers. ProcessBlur decides the blur overlay from
 * the opponent's face flag, the two blur settings and whether a Twilio frame has arrived. The
 * invite panels read four shared flags, which UpdateButtonFacedance and UpdateButtonFacedraw turn
 * into button visibility.
 */
using DG.Tweening;
using GameSparks.Api.Messages;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A view built on BaseView that overrides its OnInit, OnAddEvent, OnRemoveEvent, OnActive,
/// OnDeactive and OnDestroy hooks to drive the call screen.
/// </summary>
public class CallVideoQuickView : BaseView
{
    public Button backBtn;
    public Button addFriendBtn;
    public Button emojiBtn;
    public Button snowBallBtn;
    public Button openGiftBtn;
    [SerializeField] private Button chatButton;
    [SerializeField] private MiniChat miniChat;
    public Button closeEmojiBtn;
    public Button reportBtn;
    public Text coolDownTxt;
    public RectTransform emojiRT;
    public Text nameTxt;
    public AvatarBox avatarFriendImg;
    public Text likeFriendTxt;
    public GiftView giftView;

    /// <summary>
    /// PressLayerSwipe moves this object under _layerSwipeBlur while _blur is active and under
    /// _layerSwipeNormal otherwise.
    /// </summary>
    [SerializeField] private SwipeDirection _swipeDirection;
    [SerializeField] private Transform _layerSwipeNormal;
    [SerializeField] private Transform _layerSwipeBlur;

    /// <summary>
    /// Blur overlay. ProcessBlur shows it only when the opponent's face is absent and both
    /// BlurSettingTemp and BlurSetting are true.
    /// </summary>
    [SerializeField] private GameObject _blur;
    /// <summary>
    /// Visible from OnInit until the first Twilio frame arrives in OnReceiveFrameEventHandler.
    /// </summary>
    [SerializeField] private GameObject _loadingObject;

    /// <summary>
    /// Index 0 is the not-yet-liked state and index 1 the liked state. OnInit and onLikeClick index
    /// both entries, so the array needs at least two.
    /// </summary>
    [SerializeField] private GameObject[] statusLike;
    /// <summary>
    /// Radial fill image that CoolDown drains from 1 to 0 over five seconds.
    /// </summary>
    [SerializeField] private Image _countDownImage;

    private Transform canvasTranform;
    private bool isTestEditor = true;

    private bool isShow;
    /// <summary>
    /// Set by onShowEmoji and cleared when the emoji tween completes, so taps during the slide are
    /// ignored.
    /// </summary>
    private bool isAnimation;

    public Button likeBtn;
    public RectTransform likeObj;
    /// <summary>
    /// Delay in seconds used by IE_SuggestGame when secondSuggest is true. The first suggestion
    /// waits 7 seconds instead.
    /// </summary>
    private int timeDelayPlayAgain = 30;

    [Header("Invite Games")]
    public Button showGameFDanceBtn;
    [Header("Invite Games")]
    public Button showGameFDrawBtn;
    public Button acceptGameFDanceBtn;
    public Button acceptGameFDrawBtn;
    public Button inviteGameFDanceBtn;
    public Button inviteGameFDrawBtn;
    public Button denyGameFDanceBtn;
    public Button denyGameFDrawBtn;
    public Button hideGameFDanceBtn;
    public Button hideGameFDrawBtn;
    public GameObject loadingFDanceObj;
    public GameObject loadingFDrawObj;
    public RectTransform FDanceRect;
    public RectTransform FDrawRect;

    public GroupEffect groupEffect;

    [Header("Translate")]
    [SerializeField] private Button _translateButton;
    [SerializeField] private GameObject _activeTranslate;
    [SerializeField] private GameObject _deactiveTranslate;

    /// <summary>
    /// _has... flags mean the opponent has invited us to that game. _wating... flags mean we sent
    /// an invite and are awaiting the answer. ResetInvite clears all four.
    /// </summary>
    private bool _hasFacedanceInvite;
    private bool _hasfaceDrawInvite;
    private bool _watingFacedanceInvite;
    private bool _watingFacedrawInvite;


    [Header("Blur Face")]
    public Text desBlurTxt;
    public GameObject blurObj;
    public GameObject blurOffObj;
    public Button oKbtn;
    public SwitchButton switchBlurBtn;

    [Header("Limit")]
    [SerializeField] private GameObject _limitObj;
    [SerializeField] private Text _limitCountDownText;

    /// <summary>
    /// _hasMyFace holds the last face state sent by SendBlur. _hasOpponentFace holds the last state
    /// received through BlurHandler.
    /// </summary>
    private bool _hasMyFace;
    private bool _hasOpponentFace;
    /// <summary>
    /// The show, hide, accept and deny listeners below are anonymous delegates, so OnRemoveEvent
    /// cannot remove them by reference and clears them with RemoveAllListeners.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        reportBtn.onClick.AddListener(onReportClick);
        backBtn.onClick.AddListener(onHomeClick);
        addFriendBtn.onClick.AddListener(onAddFriendClick);
        likeBtn.onClick.AddListener(onLikeClick);
        snowBallBtn.onClick.AddListener(onSnowBallClick);
        inviteGameFDanceBtn.onClick.AddListener(onInviteFaceDanceClick);
        inviteGameFDrawBtn.onClick.AddListener(onInviteFaceDrawClick);

        VideoQuickMatchManager.Instance.OpponentDisconnectHandler.AddListener(OnOpponentDisconnectHandler);
        VideoQuickMatchManager.Instance.GameRoomHandler.AddListener(OnGameRoomHandler);
        VideoQuickMatchManager.Instance.BlurHandler.AddListener(OnBlurHandler);
        // OnReceiveFrameEventHandler unsubscribes itself on the first frame. The removal in
        // OnRemoveEvent covers the case where no frame ever arrived, and removing an absent
        // handler has no effect.
        SingletonComponent<TwilioController>.Instance.OnReceiveFrameEvent += OnReceiveFrameEventHandler;
        VideoQuickMatchManager.Instance.ReceiveVideoConnectHandler += ReceiveVideoConnectHandler;
        ScriptMessage.Listener += ReceiverMessage;
        showGameFDanceBtn.onClick.AddListener(delegate { ShowGame(GameType.FaceDance); });
        showGameFDrawBtn.onClick.AddListener(delegate { ShowGame(GameType.FaceDraw); });
        // Closing a panel that holds an incoming invite first sends a deny, so the opponent
        // receives an answer.
        hideGameFDanceBtn.onClick.AddListener(delegate
        {
            if (_hasFacedanceInvite)
            {
                SendDenyInvite(GameType.FaceDance, _contact.id);
                ResetInvite();

            }
            HideGame();
        });
        hideGameFDrawBtn.onClick.AddListener(delegate
        {
            if (_hasfaceDrawInvite)
            {
                SendDenyInvite(GameType.FaceDraw, _contact.id);
                ResetInvite();

            }
            HideGame();
        });

        // Accepting sends is_accept 1 with the game type cast to int, closes the panels and clears
        // every invite flag.
        acceptGameFDanceBtn.onClick.AddListener(delegate
        {
            SendAcceptInvite(GameType.FaceDance, _contact.id);
            HideGame();
            ResetInvite();
        });
        acceptGameFDrawBtn.onClick.AddListener(delegate
        {
            SendAcceptInvite(GameType.FaceDraw, _contact.id);
            HideGame();
            ResetInvite();
        });
        denyGameFDanceBtn.onClick.AddListener(delegate
        {
            SendDenyInvite(GameType.FaceDance, _contact.id);
            HideGame();
            ResetInvite();
        });
        denyGameFDrawBtn.onClick.AddListener(delegate
        {
            SendDenyInvite(GameType.FaceDraw, _contact.id);
            HideGame();
            ResetInvite();
        });

        emojiBtn.onClick.AddListener(onShowEmoji);
        openGiftBtn.onClick.AddListener(onShowGiftManager);

        oKbtn.onClick.AddListener(OnClickOkeBlurryButtonHandler);
        switchBlurBtn.SwitchButtonHandler += OnSwitchButtonHandler;
        FriendManager.Instance.receiverFriendRequest.AddListener(OnReceiverFriendRequestHandler);
        closeEmojiBtn.onClick.AddListener(OnClickCloseEmojiButtonHandler);

        chatButton.onClick.AddListener(OnClickChatButtonHander);
        _translateButton.onClick.AddListener(OnClickTranslateButtonHandler);
        FriendManager.Instance.receiverFriendAccept.AddListener(FriendManager_receiverFriendAccept);
    }

    /// <summary>
    /// Mirrors OnAddEvent one subscription at a time.
    /// </summary>
    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        reportBtn.onClick.RemoveListener(onReportClick);
        backBtn.onClick.RemoveListener(onHomeClick);
        addFriendBtn.onClick.RemoveListener(onAddFriendClick);
        likeBtn.onClick.RemoveListener(onLikeClick);
        snowBallBtn.onClick.RemoveListener(onSnowBallClick);
        inviteGameFDanceBtn.onClick.RemoveListener(onInviteFaceDanceClick);
        inviteGameFDrawBtn.onClick.RemoveListener(onInviteFaceDrawClick);

        VideoQuickMatchManager.Instance.OpponentDisconnectHandler.RemoveListener(OnOpponentDisconnectHandler);
        VideoQuickMatchManager.Instance.GameRoomHandler.RemoveListener(OnGameRoomHandler);
        VideoQuickMatchManager.Instance.BlurHandler.RemoveListener(OnBlurHandler);
        SingletonComponent<TwilioController>.Instance.OnReceiveFrameEvent -= OnReceiveFrameEventHandler;

        ScriptMessage.Listener -= ReceiverMessage;

        showGameFDanceBtn.onClick.RemoveAllListeners();
        showGameFDrawBtn.onClick.RemoveAllListeners();
        hideGameFDanceBtn.onClick.RemoveAllListeners();
        hideGameFDrawBtn.onClick.RemoveAllListeners();
        acceptGameFDanceBtn.onClick.RemoveAllListeners();
        acceptGameFDrawBtn.onClick.RemoveAllListeners();
        denyGameFDanceBtn.onClick.RemoveAllListeners();
        denyGameFDrawBtn.onClick.RemoveAllListeners();


        emojiBtn.onClick.RemoveListener(onShowEmoji);
        openGiftBtn.onClick.RemoveListener(onShowGiftManager);

        oKbtn.onClick.RemoveListener(OnClickOkeBlurryButtonHandler);
        switchBlurBtn.SwitchButtonHandler -= OnSwitchButtonHandler;
        FriendManager.Instance.receiverFriendRequest.RemoveListener(OnReceiverFriendRequestHandler);
        closeEmojiBtn.onClick.RemoveListener(OnClickCloseEmojiButtonHandler);
        chatButton.onClick.RemoveListener(OnClickChatButtonHander);
        _translateButton.onClick.RemoveListener(OnClickTranslateButtonHandler);

        VideoQuickMatchManager.Instance.ReceiveVideoConnectHandler -= ReceiveVideoConnectHandler;
        FriendManager.Instance.receiverFriendAccept.RemoveListener(FriendManager_receiverFriendAccept);
    }

    /// <summary>
    /// When the current call partner accepts friendship, the time limit no longer applies. The
    /// limit banner is hidden and the running countdown is stopped through its stored handle.
    /// </summary>
    private void FriendManager_receiverFriendAccept(ContactData contact)
    {
        if (contact.id == VideoQuickMatchManager.Instance.Contact.id)
        {
            _limitObj.SetActive(false);
            if (_countLimitCoroutine != null)
            {
                StopCoroutine(_countLimitCoroutine);
            }
        }
    }

    /// <summary>
    /// groupEffect stays hidden while the gift view is open. The callback given to onShow brings it
    /// back.
    /// </summary>
    private void onShowGiftManager()
    {
        giftView.onShow(() =>
        {
            groupEffect.Show();
        });
        groupEffect.Hide();
    }

    /// <summary>
    /// Flips the shared translate flag, refreshes the two indicator objects and reloads miniChat so
    /// it picks up the new setting.
    /// </summary>
    private void OnClickTranslateButtonHandler()
    {
        VideoQuickMatchManager.Instance.TurnOnTranslate = !VideoQuickMatchManager.Instance.TurnOnTranslate;
        UpdateTranslateButton();
        miniChat.Reload();
    }

    private void UpdateTranslateButton()
    {
        if (VideoQuickMatchManager.Instance.TurnOnTranslate)
        {
            _activeTranslate.SetActive(true);
            _deactiveTranslate.SetActive(false);
        }
        else
        {
            _activeTranslate.SetActive(false);
            _deactiveTranslate.SetActive(true);
        }
    }

    /// <summary>
    /// Each second this asks the manager to update CountdownTime, then shows the value, e.g. "Time
    /// left: 12s". Once the value is 0 or less after an update, it disconnects Twilio, sends a
    /// disconnect, opens the notification screen and ends. FriendManager_receiverFriendAccept can
    /// stop it earlier.
    /// </summary>
    private IEnumerator IE_LimitCountdown()
    {
        while (true)
        {
            VideoQuickMatchManager.Instance.UpdateCountdownTime();
            _limitCountDownText.text = "Time left: " + VideoQuickMatchManager.Instance.CountdownTime + "s";
            if (VideoQuickMatchManager.Instance.CountdownTime <= 0)
            {
                SingletonComponent<TwilioController>.Instance.Disconnect();
                VideoQuickMatchManager.Instance.SendDisconnect();
                Controller.Instance.GotoNotification();
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void OnClickChatButtonHander()
    {
        miniChat.OpenInputKey();
    }

    /// <summary>
    /// The fill image tweens linearly from 1 to 0 in 5 seconds while the text counts separately.
    /// time starts at 6 and is decremented before display, so the text shows 5, 4, 3, 2, 1, 0 with
    /// a one-second wait after each. The image is hidden roughly six seconds in.
    /// </summary>
    private IEnumerator CoolDown()
    {
        _countDownImage.gameObject.SetActive(true);
        _countDownImage.fillAmount = 1;
        _countDownImage.DOFillAmount(0f, 5f).SetEase(Ease.Linear);
        yield return new WaitForEndOfFrame();
        int time = 6;
        while (time > 0)
        {
            time--;
            coolDownTxt.text = time.ToString();
            yield return new WaitForSeconds(1f);
        }
        _countDownImage.gameObject.SetActive(false);
    }

    private void OnClickCloseEmojiButtonHandler()
    {
        CloseAndOpenEmoji(false);
    }

    private void OnReceiverFriendRequestHandler(ContactData contact)
    {
        // Inserts the requester's name into the alert text by replacing the [FRIEND] placeholder.
        Extension.ShowAlert("[FRIEND] sent you a friend request.".Replace("[FRIEND]", contact.name));
    }

    /// <summary>
    /// Persists the new blur preference, then re-evaluates the overlay half a second later through
    /// GameUtils.RunDelay.
    /// </summary>
    private void OnSwitchButtonHandler(bool value)
    {
        Model.Instance.SetBlurSetting(value);
        GameUtils.RunDelay(this, () =>
        {
            ProcessBlur();
        }, 0.5f);

    }

    /// <summary>
    /// The OK button on the blur prompt clears BlurSettingTemp. That makes the ProcessBlur
    /// condition false whatever the face state, until something sets the flag again.
    /// </summary>
    private void OnClickOkeBlurryButtonHandler()
    {
        Model.Instance.BlurSettingTemp = false;
        ProcessBlur();
    }

    /// <summary>
    /// Runs once per subscription because it removes itself first. It hides the loading object and
    /// evaluates blur now that a frame exists.
    /// </summary>
    private void OnReceiveFrameEventHandler()
    {
        SingletonComponent<TwilioController>.Instance.OnReceiveFrameEvent -= OnReceiveFrameEventHandler;
        _loadingObject.SetActive(false);
        ProcessBlur();
    }

    private void OnBlurHandler(bool hasOpponentFace)
    {
        _hasOpponentFace = hasOpponentFace;
        ProcessBlur();
    }

    /// <summary>
    /// Leaves the overlay untouched for friends, so it stays off as set in OnInit, and also before
    /// any frame has arrived. Example: opponent face false with both settings true shows the blur;
    /// a detected face or either setting false hides it.
    /// </summary>
    private void ProcessBlur()
    {
        if(_contact != null && FriendManager.Instance.IsFriend(_contact.id))
        {
            return;
        }

        if(!SingletonComponent<TwilioController>.Instance.HasFrame)
        {
            return;
        }

        _blur.SetActive(!_hasOpponentFace && Model.Instance.BlurSettingTemp && Model.Instance.BlurSetting);
        // Keeps the swipe control's layer in step with the overlay that was just set.
        PressLayerSwipe();
        desBlurTxt.text = "Waiting for " + _contact.name + " to face the camera, Start anyway?";
    }

    private void PressLayerSwipe()
    {
        if (_blur.activeSelf)
        {
            _swipeDirection.transform.SetParent(_layerSwipeBlur);
        }
        else
        {
            _swipeDirection.transform.SetParent(_layerSwipeNormal);
        }
    }

    /// <summary>
    /// Starts the online game that matches the room's type. Any other GameType is ignored.
    /// </summary>
    private void OnGameRoomHandler(GameType gameType)
    {
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_VIDEO_CHAT_GAME, AnalyticManager.ForeachTime, true);
        Debug.LogError(gameType);

        if (gameType == GameType.FaceDance)
        {
            FacedanceGame.Instance.PlayOnline();
        }
        else if (gameType == GameType.FaceDraw)
        {
            FaceDrawGame.Instance.PlayOnline();
        }
    }

    /// <summary>
    /// Without a contact, the view disconnects and returns to matchmaking before any UI setup runs.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.MATCHED);
        _contact = VideoQuickMatchManager.Instance.Contact;

        if(_contact == null)
        {
            GotoFrindMatch();
            return;
        }

        // The add-friend button appears only when the contact is neither a friend nor already sent
        // a request.
        addFriendBtn.gameObject.SetActive(!FriendManager.Instance.IsFriend(_contact) && !FriendManager.Instance.HasSendRequest(_contact.id));
        StartCoroutine(IE_KeepAlive());
        UpdateInfo(_contact);

        // Face state is reported only in non-friend calls, matching ProcessBlur, which skips
        // friends.
        if (!FriendManager.Instance.IsFriend(_contact))
        {
            StartCoroutine(IE_CheckFace());
            Debug.LogError("s");
        }

        _loadingObject.SetActive(true);
        _blur.SetActive(false);
        switchBlurBtn.SetData(Model.Instance.BlurSetting);
        // Liking is offered only in random matches, not in friend calls.
        likeBtn.gameObject.SetActive(!VideoQuickMatchManager.Instance.IsFriendCall);

        statusLike[1].gameObject.SetActive(false);
        statusLike[0].gameObject.SetActive(true);
        // Resting position that the msg_like_player animation slides back to.
        likeObj.anchoredPosition = new Vector2(400, 0);
        likeObj.gameObject.SetActive(false);
        StartCoroutine(IE_SetEnableButtonHome());
        AnalyticManager.OpenVideoScene();
        closeEmojiBtn.gameObject.SetActive(false);
        PressLayerSwipe();
        StartCoroutine(CoolDown());
        UpdateTranslateButton();

        // Non-friend calls get the time limit. The coroutine handle is kept so a friend acceptance
        // can stop it.
        if(!FriendManager.Instance.IsFriend(_contact.id))
        {
            Debug.LogError("isfriend");
            _limitObj.SetActive(true);
            _countLimitCoroutine = StartCoroutine(IE_LimitCountdown());
        }
        else
        {
            Debug.LogError("not dti");
            _limitObj.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the back button disabled for the first five seconds of the call.
    /// </summary>
    private IEnumerator IE_SetEnableButtonHome()
    {
        backBtn.interactable = false;
        yield return new WaitForSeconds(5f);
        backBtn.interactable = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Guarded because the GameSparkController instance may be null when this view is
        // destroyed.
        if (GameSparkController.Instance != null)
        {
            GameSparkController.Instance.UpdateStatus();
        }
    }

    /// <summary>
    /// Sends the current face state once, then polls every second and sends again only when the
    /// state changes. For example, polls of false, false, true yield one extra send on the third
    /// poll. It runs until the view's coroutines stop.
    /// </summary>
    private IEnumerator IE_CheckFace()
    {
        _hasMyFace = SingletonComponent<FaceCore>.Instance.isHasFaceDetect;
        SendBlur();
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (SingletonComponent<FaceCore>.Instance.isHasFaceDetect != _hasMyFace)
            {
                _hasMyFace = SingletonComponent<FaceCore>.Instance.isHasFaceDetect;
                SendBlur();
            }
        }
    }

    private void SendBlur()
    {
        Debug.LogError("send blur" + _hasMyFace);
        // Encodes the face flag as 1 for a detected face and 0 for none.
        VideoQuickMatchManager.Instance.SendFaceBlur(_contact.id, _hasMyFace ? 1 : 0);
    }

    /// <summary>
    /// OnActive and OnDeactive pair up so face detection and streaming run only while the view is
    /// active.
    /// </summary>
    protected override void OnActive()
    {
        base.OnActive();
        SingletonComponent<FaceCore>.Instance.TurnOnFaceCore();
        SingletonComponent<TwilioController>.Instance.StartStream();
    }

    protected override void OnDeactive()
    {
        base.OnDeactive();
        SingletonComponent<FaceCore>.Instance.TurnOffFaceCore();
        SingletonComponent<TwilioController>.Instance.StopStream();
    }

    private void GotoFrindMatch()
    {
        VideoQuickMatchManager.Instance.SendDisconnect();
        Controller.Instance.GotoFindMatch();
    }

    /// <summary>
    /// Sends a keep-alive immediately and then every 5 seconds for as long as the view runs
    /// coroutines.
    /// </summary>
    private IEnumerator IE_KeepAlive()
    {
        VideoQuickMatchManager.Instance.SendKeepAlive();
        while (true)
        {
            yield return new WaitForSeconds(5);
            VideoQuickMatchManager.Instance.SendKeepAlive();
        }
    }

    /// <summary>
    /// After the opponent leaves, a friend call returns to the home scene and a random match goes
    /// back to matchmaking.
    /// </summary>
    private void OnOpponentDisconnectHandler()
    {
        Extension.ShowAlert("Opponent has left the conversation");
        SingletonComponent<TwilioController>.Instance.Disconnect();

        if (VideoQuickMatchManager.Instance.IsFriendCall)
        {
            Controller.Instance.GotoHomeScene();
        }
        else
        {
            Controller.Instance.GotoFindMatch();
        }
    }

    /// <summary>
    /// The view leaves the match only when the report callback reports completion.
    /// </summary>
    private void onReportClick()
    {
        Debug.Log("report click");
        Controller.Instance.ReportUser(_contact, (bool complete) =>
        {
            if (complete)
            {
                GotoFrindMatch();
            }
        });
    }

    /// <summary>
    /// The liked state is shown and the button disabled at once, without waiting for the server. On
    /// success the count shown is the value loaded at init plus one, e.g. 12 becomes 13.
    /// </summary>
    private void onLikeClick()
    {
        GameSparks.Api.Requests.LogEventRequest_LikePlayer request = new GameSparks.Api.Requests.LogEventRequest_LikePlayer();
        request.Set_target_id(_contact.id);
        request.Send((response => {

            if (response.HasErrors)
            {
                Debug.LogError(response.Errors.JSON);
                return;
            }
            Debug.Log("Like player success");
            likeFriendTxt.text = (_contact.like + 1).ToString();
            AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.PRESS_LIKE);

        }));

        statusLike[1].gameObject.SetActive(true);
        statusLike[0].gameObject.SetActive(false);
        likeBtn.interactable = false;
    }

    /// <summary>
    /// Slides both game panels back to x 252, the hidden position also used by HideGame.
    /// </summary>
    void ResetInviteGame()
    {
        FDanceRect.DOAnchorPosX(252, 0.5f);
        FDrawRect.DOAnchorPosX(252, 0.5f);
        loadingFDanceObj.SetActive(false);
        loadingFDanceObj.SetActive(false);
    }


    /// <summary>
    /// Calls HideGame first so at most one panel is open, then slides the chosen panel to x -410
    /// and swaps its show and hide buttons. DOKill stops any running tween on that panel so two
    /// tweens do not fight over its position.
    /// </summary>
    public void ShowGame(GameType gameType)
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        HideGame();
        switch (gameType)
        {
            case GameType.FaceDance:
                FDanceRect.DOKill();
                FDanceRect.DOAnchorPosX(-410, .5f);
                showGameFDanceBtn.gameObject.SetActive(false);
                hideGameFDanceBtn.gameObject.SetActive(true);
                break;
            case GameType.FaceDraw:
                FDrawRect.DOKill();
                FDrawRect.DOAnchorPosX(-410, .5f);
                showGameFDrawBtn.gameObject.SetActive(false);
                hideGameFDrawBtn.gameObject.SetActive(true);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Sends both panels to x 252 and restores both show buttons, whichever panel was open.
    /// </summary>
    public void HideGame()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        FDrawRect.DOKill();
        FDanceRect.DOKill();
        FDrawRect.DOAnchorPosX(252, .5f);
        FDanceRect.DOAnchorPosX(252, .5f);
        showGameFDrawBtn.gameObject.SetActive(true);
        hideGameFDrawBtn.gameObject.SetActive(false);

        showGameFDanceBtn.gameObject.SetActive(true);
        hideGameFDanceBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// While waiting for an answer, only the loading object shows. Otherwise the invite button
    /// shows when there is no incoming invite, and accept and deny show when there is one.
    /// </summary>
    void UpdateButtonFacedance()
    {
        if (_watingFacedanceInvite)
        {
            loadingFDanceObj.gameObject.SetActive(true);
            inviteGameFDanceBtn.gameObject.SetActive(false);
            denyGameFDanceBtn.gameObject.SetActive(false);
            acceptGameFDanceBtn.gameObject.SetActive(false);
        }
        else
        {
            loadingFDanceObj.gameObject.SetActive(false);
            inviteGameFDanceBtn.gameObject.SetActive(!_hasFacedanceInvite);
            denyGameFDanceBtn.gameObject.SetActive(_hasFacedanceInvite);
            acceptGameFDanceBtn.gameObject.SetActive(_hasFacedanceInvite);
        }


    }

    void UpdateButtonFacedraw()
    {
        if (_watingFacedrawInvite)
        {
            loadingFDrawObj.gameObject.SetActive(true);
            inviteGameFDrawBtn.gameObject.SetActive(false);
            denyGameFDrawBtn.gameObject.SetActive(false);
            acceptGameFDrawBtn.gameObject.SetActive(false);
        }
        else
        {
            loadingFDrawObj.gameObject.SetActive(false);
            inviteGameFDrawBtn.gameObject.SetActive(!_hasfaceDrawInvite);
            denyGameFDrawBtn.gameObject.SetActive(_hasfaceDrawInvite);
            acceptGameFDrawBtn.gameObject.SetActive(_hasfaceDrawInvite);
        }


    }

    /// <summary>
    /// Fills the name, like count and avatar from the contact.
    /// </summary>
    void UpdateInfo(ContactData contact)
    {
        nameTxt.text = contact.name;
        likeFriendTxt.text = contact.like.ToString();
        avatarFriendImg.UpdateData(contact.id, contact.avatarURL);
    }

    Coroutine _countLimitCoroutine;
    Coroutine _suggestGameCoroutine;
    /// <summary>
    /// Cancels any pending suggestion before starting a new one, so only one timer is ever pending.
    /// </summary>
    void SuggestGame(bool secondSuggest)
    {
        if (_suggestGameCoroutine != null)
        {
            StopCoroutine(_suggestGameCoroutine);
        }

        _suggestGameCoroutine = StartCoroutine(IE_SuggestGame(secondSuggest));
    }


    /// <summary>
    /// Waits 7 seconds for the first suggestion or timeDelayPlayAgain seconds for a later one, then
    /// opens the FaceDance panel.
    /// </summary>
    IEnumerator IE_SuggestGame(bool secondSuggest)
    {
        yield return new WaitForSeconds(secondSuggest ? timeDelayPlayAgain : 7);
        ShowGame(GameType.FaceDance);
    }

    void onConnected()
    {
        Debug.Log("OnReceiveFrameEvent");
        SingletonComponent<TwilioController>.Instance.OnReceiveFrameEvent -= onConnected;
    }

    /// <summary>
    /// Ignores taps while the emoji panel is sliding. CloseAndOpenEmoji clears the flag when its
    /// tween completes.
    /// </summary>
    void onShowEmoji()
    {
        if (isAnimation)
        {
            return;
        }
        isAnimation = true;
        CloseAndOpenEmoji(true);
    }

    /// <summary>
    /// y 0 is the open position and y -320 the closed one. The close button is visible only while
    /// the panel is open.
    /// </summary>
    void CloseAndOpenEmoji(bool open)
    {
        emojiRT.DOAnchorPosY(open ? 0 : -320, 0.3f).OnComplete(() =>
        {
            isAnimation = false;
        });
        closeEmojiBtn.gameObject.SetActive(open);
    }

    // invite game
    void onInviteFaceDrawClick()
    {
        // Sends game index 2, the value ReceiverRequestGame treats as FaceDraw. ResetInvite runs
        // before the waiting flag is set because it clears all four flags; in the other order the
        // waiting state would be erased.
        Debug.Log("onInviteFaceDrawClick");
        Utilities.AnimationButtonClick(inviteGameFDrawBtn.transform);
        RequestInviteGame(2, _contact.id);
        ResetInvite();
        _watingFacedrawInvite = true;
        UpdateButtonFacedance();
        UpdateButtonFacedraw();
    }

    void onInviteFaceDanceClick()
    {
        Utilities.AnimationButtonClick(inviteGameFDanceBtn.transform);
        // Sends game index 0, the value ReceiverRequestGame treats as FaceDance.
        RequestInviteGame(0, _contact.id);
        ResetInvite();
        _watingFacedanceInvite = true;
        UpdateButtonFacedance();
        UpdateButtonFacedraw();
    }

    /// <summary>
    /// Clears both incoming and outgoing invite state and refreshes both panels' buttons.
    /// </summary>
    void ResetInvite()
    {
        _hasfaceDrawInvite = false;
        _hasFacedanceInvite = false;
        _watingFacedanceInvite = false;
        _watingFacedrawInvite = false;
        UpdateButtonFacedance();
        UpdateButtonFacedraw();
    }

    /// <summary>
    /// Leaving also tracks the home funnel, but only for random matches.
    /// </summary>
    public void onHomeClick()
    {
        Debug.Log("onHomeClick");
        SingletonComponent<TwilioController>.Instance.Disconnect();
        VideoQuickMatchManager.Instance.SendDisconnect();
        Controller.Instance.GotoHomeScene();
        if (!VideoQuickMatchManager.Instance.IsFriendCall)
        {
            AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_HOME, AnalyticManager.ForeachTime, false);
        }
    }

    /// <summary>
    /// Any incoming video-connect item triggers the snowball effect locally; the item data is not
    /// read.
    /// </summary>
    private void ReceiveVideoConnectHandler(VideoQuickMatchManager.ItemVideoConnectData obj)
    {
        SingletonComponent<FaceCore>.Instance.ThrowSnowBall();
    }

    private void onSnowBallClick()
    {
        StartCoroutine(DelayRunSnowBall());
    }

    /// <summary>
    /// Sends item 1 to the contact, then disables the button for one second so repeated taps are
    /// spaced out.
    /// </summary>
    IEnumerator DelayRunSnowBall()
    {
        VideoQuickMatchManager.Instance.SendItemVideoConnect(_contact.id, 1);
        snowBallBtn.interactable = false;
        yield return new WaitForSeconds(1);
        snowBallBtn.interactable = true;
    }

    void onAddFriendClick()
    {
        Debug.Log("onAddFriendClick");
        // The button is hidden right after sending, so the same contact cannot be requested twice
        // from this view.
        FriendManager.Instance.SendRequestFriendInMatch(_contact);
        Extension.ShowAlert("Has been sent request friend");
        addFriendBtn.gameObject.SetActive(false);
    }

    ContactData _contact;
    /// <summary>
    /// callback runs synchronously before the request is sent. callbackSuccess runs only on a
    /// response without errors. Errors are logged and nothing else happens.
    /// </summary>
    public void RequestInviteGame(int indexGame, string id, System.Action callback = null, System.Action callbackSuccess = null)
    {
        GameSparks.Api.Requests.LogEventRequest_SendRequestGame request = new GameSparks.Api.Requests.LogEventRequest_SendRequestGame();
        request.Set_game_index(indexGame);
        request.Set_target_id(id);
        if (callback != null)
        {
            callback();
        }
        request.Send((response => {
            if (response.HasErrors)
            {
                Debug.LogError(response.Errors.JSON);
                return;
            }

            Debug.Log("SendInviteGame Success id: " + _contact.id);
            if (callbackSuccess != null)
            {
                callbackSuccess();
            }
        }));
    }

    void SendAcceptInvite(GameType gameType, string id)
    {
        ResponseInviteGame((int)gameType, id, 1);
    }

    void SendDenyInvite(GameType gameType, string id)
    {
        ResponseInviteGame((int)gameType, id, 0);
    }

    /// <summary>
    /// isAccept is 1 for accept and 0 for deny, as passed by SendAcceptInvite and SendDenyInvite.
    /// </summary>
    void ResponseInviteGame(int indexGame, string id, int isAccept)
    {
        GameSparks.Api.Requests.LogEventRequest_ResponseInviteGame request = new GameSparks.Api.Requests.LogEventRequest_ResponseInviteGame();
        request.Set_game_index(indexGame);
        request.Set_target_id(id);
        request.Set_is_accept(isAccept);
        request.Send((response => {
            if (response.HasErrors)
            {
                Debug.LogError(response.Errors.JSON);
                return;
            }
            Debug.Log("ResponseInviteGame Success id: " + id);
        }));
    }

    /// <summary>
    /// Shows the add-friend button only when the server's isFriend flag is false.
    /// </summary>
    public void CheckIsFriend(string id)
    {
        GameSparks.Api.Requests.LogEventRequest_checkIsFriend request = new GameSparks.Api.Requests.LogEventRequest_checkIsFriend();
        request.Set_targetId(id);
        request.Send((response => {
            if (response.HasErrors)
            {
                Debug.LogError(response.Errors.JSON);
                return;
            }
            bool isFriend = response.ScriptData.GetBoolean("isFriend").Value;
            addFriendBtn.gameObject.SetActive(!isFriend);
        }));
    }


    /// <summary>
    /// Index 0 means a FaceDance invite and index 2 a FaceDraw invite. Setting one clears the
    /// other, so only one incoming invite is held, and the matching panel opens with its accept and
    /// deny buttons. Other indices are ignored.
    /// </summary>
    void ReceiverRequestGame(ScriptMessage msg)
    {
        switch (msg.Data.GetInt("gameIndex").Value)
        {
            case 0:
                _hasFacedanceInvite = true;
                _hasfaceDrawInvite = false;
                UpdateButtonFacedance();
                UpdateButtonFacedraw();
                ShowGame(GameType.FaceDance);
                AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.PLAY_FACE_DANCE);
                break;
            case 2:
                _hasfaceDrawInvite = true;
                _hasFacedanceInvite = false;
                UpdateButtonFacedraw();
                UpdateButtonFacedance();
                ShowGame(GameType.FaceDraw);
                AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.PLAY_FACE_DRAW);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only a decline (0) is handled here: it clears invite state, alerts the user and closes the
    /// panels. Any other value is ignored.
    /// </summary>
    void ResponseMessageInviteGame(ScriptMessage msg)
    {
        int isAccept = msg.Data.GetInt("is_accept").Value;

        if (isAccept == 0)
        {
            ResetInvite();
            Extension.ShowAlert("Friend decline the invitation play game.");
            HideGame();
        }
    }

    /// <summary>
    /// A null message or ExtCode is logged and dropped. Messages that carry errors, and unknown
    /// codes, are ignored silently.
    /// </summary>
    private void ReceiverMessage(ScriptMessage msg)
    {
        if (msg == null || msg.ExtCode == null)
        {
            Debug.LogError("Something wrong !!! GameSpark Message NULL ...");
            return;
        }

        if (!msg.HasErrors)
        {
            switch (msg.ExtCode)
            {
                case "msg_game_invite":
                    ReceiverRequestGame(msg);
                    break;
                case "msg_game_response":      //response request
                    ResponseMessageInviteGame(msg);
                    break;
                case "msg_like_player":
                    // Slides the like badge in to x -275 with OutBack over 0.5 s. After a 0.25 s
                    // pause it slides back to x 400 with InBack and is hidden.
                    likeObj.gameObject.SetActive(true);
                    likeObj.DOAnchorPosX(-275, .5f).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        likeObj.DOAnchorPosX(400, .5f).SetDelay(.25f).SetEase(Ease.InBack).OnComplete(() =>
                        {
                            likeObj.gameObject.SetActive(false);
                        });
                    });
                    SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_buy_item);
                    break;
            }
        }
    }
}
