/*
 * Unity UI components for a social video-matching app. They cover a discover feed of contact
 * profiles with pull-to-refresh, a pop-up alert toaster, incoming chat notifications, the
 * find-match screen and a gift inventory list. DiscoverScroll fetches contact ids from
 * DiscoverManager and hands one id at a time to recycled DiscoverCell views, and each cell loads
 * its contact asynchronously. FindMatchView switches between a searching state and a
 * found-opponent state with a 15-second accept countdown. It starts the video connection only once
 * both the local user and the opponent have accepted. Shared state lives in static events and
 * manager singletons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DiscoverCell : EnhancedScrollerCellView
{
    /// <summary>
    /// Starts as an empty delegate, so invoking it never needs a null check. Every live cell
    /// subscribes in Start and unsubscribes in OnDestroy, so one invocation refreshes the send
    /// button and tick of all visible cells.
    /// </summary>
    public static Action OnSendCompleteMessage = () => { };

    [SerializeField] GameObject loading;
    [SerializeField] Text nameAndAge;
    [SerializeField] Text location;
    [SerializeField] Text like;
    [SerializeField] Image gender;
    [SerializeField] Image statusOnline;
    [SerializeField] Sprite[] spritesGender;
    [SerializeField] Sprite[] SpritesOnline;
    [SerializeField] AvatarBox avatar;
    [SerializeField] Button btnReport;
    [SerializeField] Button btnSend;
    [SerializeField] Image discoverTick;
    public UIAbout about;

    /// <summary>
    /// Only read by Report. A cell in popup mode also removes the discover invite and closes the
    /// "CallDiscover" popup after a successful report.
    /// </summary>
    private bool _isPopup;
    /// <summary>
    /// The id the cell currently shows. It lets SetData skip redundant reloads and lets the async
    /// contact callback discard results for an id the cell no longer shows.
    /// </summary>
    private string _contactId;
    private readonly Color32 colorPink = new Color32(244, 37, 101, 255);

    /// <summary>
    /// Called from DiscoverScroll.GetCellView each time the scroller needs this cell, and recycled
    /// cells receive a different id. An empty id, or the id already shown, returns at once and
    /// leaves the current display untouched.
    /// </summary>
    public void SetData(string contactId)
    {
        if (!string.IsNullOrEmpty(contactId) && _contactId != contactId)
        {
            // Recycled cells would otherwise stack one extra Report and send handler each time
            // they are rebound.
            btnReport.onClick.RemoveAllListeners();
            btnReport.onClick.AddListener(Report);
            if (btnSend != null)
            {
                btnSend.onClick.RemoveAllListeners();
                btnSend.onClick.AddListener(this.BtnSendMessageDiscover);
            }

            // Stored before the async request so the callback can compare the returned contact
            // against the latest id.
            _contactId = contactId;
            loading.SetActive(true);
            btnSend.gameObject.SetActive(!DiscoverManager.Instance.HasRequestDiscover(_contactId));
            discoverTick.gameObject.SetActive(DiscoverManager.Instance.HasRequestDiscover(_contactId));
            // The callback may arrive after the cell was destroyed or rebound to another contact;
            // both checks drop such results. A null contact leaves the loading indicator on.
            ContactStorage.Instance.GetContact(_contactId, (ContactData contact) =>
            {
                if (!GameUtils.IsAlive(this))
                    return;

                if (contact != null && contact.id == _contactId)
                {
                    loading.SetActive(false);
                    this.nameAndAge.text = $"{contact.name}, {contact.age}";
                    this.location.text = GetCountryName(contact.countryCode);
                    this.like.text = FormatLike(contact.like);
                    // Online uses sprite 0 and offline sprite 1. Gender 1 gets gender sprite 1
                    // with a white tint, and any other value gets sprite 0 tinted pink (244, 37,
                    // 101).
                    this.statusOnline.sprite = contact.isOnline ? SpritesOnline[0] : SpritesOnline[1];
                    this.gender.sprite = contact.gender == 1 ? spritesGender[1] : spritesGender[0];
                    this.gender.color = contact.gender == 1 ? new Color32(255, 255, 255, 255) : colorPink;
                    avatar.UpdateData(contact.id, contact.avatarURL);
                    about.Add(contact.about, InterestingConfig.GetInterestes(contact.interestings));
                }
            });
        }
    }

    private void Start()
    {
        OnSendCompleteMessage += DiscoverCell_OnSendCompleteMessage;
    }

    private void OnDestroy()
    {
        OnSendCompleteMessage -= DiscoverCell_OnSendCompleteMessage;
    }

    /// <summary>
    /// Shows exactly one of the send button and the tick, depending on whether a discover request
    /// is already recorded for this cell's contact.
    /// </summary>
    private void DiscoverCell_OnSendCompleteMessage()
    {
        btnSend.gameObject.SetActive(!DiscoverManager.Instance.HasRequestDiscover(_contactId));
        discoverTick.gameObject.SetActive(DiscoverManager.Instance.HasRequestDiscover(_contactId));
    }

    public void SetIsPopup(bool isPopup)
    {
        _isPopup = isPopup;
    }

    /// <summary>
    /// Looks the contact up again rather than caching it, and passes it to the shared report flow.
    /// The callback only acts when the report completed and the cell is in popup mode.
    /// </summary>
    void Report()
    {
        ContactStorage.Instance.GetContact(_contactId, (ContactData contact) =>
        {
            if (contact != null)
            {
                Controller.Instance.ReportUser(contact, (bool reportComplete) =>
                {
                    if (reportComplete && _isPopup)
                    {
                        DiscoverManager.Instance.RemoveDiscoverInvite(contact.id);
                        Zalvevik.Common.Popup.PopupManager.Instance.HidePopup("CallDiscover");
                    }
                });
            }
        });
    }

    void BtnSendMessageDiscover()
    {
        DiscoverView.OnGetInfoDiscover(_contactId);
    }

    /// <summary>
    /// Codes missing from the country table yield an empty label instead of an exception.
    /// </summary>
    string GetCountryName(string code)
    {
        if (Constant.ListCountries.ContainsKey(code))
        {
            return Constant.ListCountries[code];
        }
        return string.Empty;
    }

    /// <summary>
    /// Integer division truncates, so 1,500 gives "1k", 999,999 gives "999k" and 2,500,000 gives
    /// "2m". Values below 1,000, including negatives, are printed as they are.
    /// </summary>
    string FormatLike(int num)
    {
        if (num >= 1000000)
        {
            return (num / 1000000) + "m";
        }
        if (num >= 1000)
        {
            return (num / 1000) + "k";
        }

        return num.ToString();
    }
}

/// <summary>
/// Scroller delegate for the discover feed. It supplies a fixed-height cell for each contact id in
/// _data and reloads the feed when the user pulls down past pullDownThreshold and releases.
/// </summary>
public class DiscoverScroll : BaseView, IEnhancedScrollerDelegate, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.IEndDragHandler
{
    List<string> _data;
    [SerializeField] EnhancedScroller myScroller;
    [SerializeField] DiscoverCell discoverCell;
    [SerializeField] GameObject _loadingObj;
    public Image pullDownToRefreshImg;
    public float pullDownThreshold;
    /// <summary>
    /// Armed by ScrollerScrolled while dragging past the threshold, consumed in OnEndDrag, and
    /// cleared only when the new fetch returns.
    /// </summary>
    private bool _pullToRefresh;
    /// <summary>
    /// True until the first non-empty load arrives. While it stays true, the pull-down indicator is
    /// never toggled.
    /// </summary>
    private bool _isInit;
    /// <summary>
    /// Starts true, so scroll events before any drag has begun can already arm a refresh.
    /// </summary>
    private bool _dragging = true;

    /// <summary>
    /// Wires the delegate and scroll callback before any ReloadData can query them.
    /// </summary>
    private void Awake()
    {
        myScroller.Delegate = this;
        myScroller.scrollerScrolled = this.ScrollerScrolled;
    }

    protected override void OnInit()
    {
        base.OnInit();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
    }

    /// <summary>
    /// Resets _data to an empty list so the scroller reports zero cells while the request is in
    /// flight. If the returned list is empty, the loading object and _isInit stay on, and the
    /// scroller still reloads with zero cells.
    /// </summary>
    protected override void OnActive()
    {
        base.OnActive();

        _loadingObj.SetActive(true);
        _data = new List<string>();
        _isInit = true;
        DiscoverManager.Instance.GetDiscovers(list =>
        {
            if (!GameUtils.IsAlive(this))
                return;

            _data = list;
            if (_data.Count > 0)
            {
                _loadingObj.SetActive(false);
                _isInit = false;
            }
            myScroller.ReloadData();
        });
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell uses the same height of 1350 units.
        return 1350f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // Takes a pooled instance of the cell prefab; SetData then rebinds it to the id at
        // dataIndex.
        DiscoverCell cell = scroller.GetCellView(discoverCell) as DiscoverCell;
        cell.SetData(_data[dataIndex]);
        return cell;
    }

    public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        _dragging = true;
    }

    /// <summary>
    /// A release with no armed refresh only clears _dragging. While the refresh stays armed, each
    /// release starts another fetch.
    /// </summary>
    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData data)
    {
        _dragging = false;
        if (_pullToRefresh)
        {
            _loadingObj.SetActive(true);
            _data = new List<string>();
            DiscoverManager.Instance.GetDiscovers(list =>
            {
                if (!GameUtils.IsAlive(this))
                    return;

                _data = list;
                if (_data.Count > 0)
                {
                    _loadingObj.SetActive(false);
                }
                myScroller.ReloadData();
                _pullToRefresh = false;
            });
        }
    }

    /// <summary>
    /// Negative scroll positions mean the list is pulled past its top. With a pullDownThreshold of
    /// 100, a position of -120 arms a refresh and -50 does not. The same value rotates the
    /// indicator by that many degrees, so -45 turns it -45° around z.
    /// </summary>
    private void ScrollerScrolled(EnhancedScroller scroller, Vector2 val, float scrollPosition)
    {
        bool shouldShowUpdatePopup = scrollPosition <= -pullDownThreshold;

        if (scrollPosition < 0f)
        {
            pullDownToRefreshImg.transform.localEulerAngles = new Vector3(0f, 0f, scrollPosition);
        }

        if (_dragging)
        {
            if (shouldShowUpdatePopup)
            {
                _pullToRefresh = true;
            }
        }
        if (_isInit == false)
        {
            pullDownToRefreshImg.gameObject.SetActive(scrollPosition <= -1);
        }
    }
}
/// <summary>
/// Persistent alert toaster. The first instance survives scene loads and later copies are
/// destroyed. Each ShowText call clones the hidden template under _contain.
/// </summary>
public class FaceConnect_Alert : MonoBehaviour
{
    public static FaceConnect_Alert Instance;
    [SerializeField] AlertText _baseAlertText;
    [SerializeField] Transform _contain;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }

        // The template stays hidden so only its clones appear.
        _baseAlertText.gameObject.SetActive(false);
    }

    public void ShowText(string text)
    {
        AlertText alert = CreateAlert();
        alert.Init(text, 0);
    }

    private AlertText CreateAlert()
    {
        // SetParent keeps world position by default, so scale, position and rotation are reset
        // afterwards to place each alert at the container's origin.
        AlertText alert = Instantiate(_baseAlertText);
        alert.gameObject.SetActive(true);
        alert.transform.SetParent(_contain);
        alert.transform.localScale = Vector3.one;
        alert.transform.localPosition = Vector3.zero;
        alert.transform.localEulerAngles = Vector3.zero;
        return alert;
    }
}
/// <summary>
/// Creates a notification item for each incoming chat message while this view's events are
/// registered, except when the "ChatFriend" popup is open. Instance is overwritten on every Awake,
/// so the most recent controller wins.
/// </summary>
public class FaceConnect_MessageNotificationController : BaseView
{
    public static FaceConnect_MessageNotificationController Instance;
    [SerializeField] MessageNotificationItem _baseMessageNotificationItem;
    MessageNotificationItem _currentMessageNotification;
    
    void Awake()
    {
        Instance = this;
        _baseMessageNotificationItem.gameObject.SetActive(false);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        MessageManager.Instance.receiverMessageChat.AddListener(OnReceiverMessageChat);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        MessageManager.Instance.receiverMessageChat.RemoveListener(OnReceiverMessageChat);
    }

    void OnReceiverMessageChat(ChatFriendData chatFriend)
    {
        if (!Zalvevik.Common.Popup.PopupManager.Instance.PopupActive("ChatFriend"))
        {
            MessageNotificationItem notification = CreateNotification();
            notification.UpdateData(chatFriend);
        }
    }
    private MessageNotificationItem CreateNotification()
    {
        // Clones are parented directly under this controller's transform and placed at its local
        // origin.
        MessageNotificationItem notification = Instantiate(_baseMessageNotificationItem);
        notification.gameObject.SetActive(true);
        notification.transform.SetParent(transform);
        notification.transform.localScale = Vector3.one;
        notification.transform.localPosition = Vector3.zero;
        return notification;
    }
}
/// <summary>
/// Widgets of the searching state. Dissable hides the avatar list and circle effect but leaves
/// _myObj as it is, while Active shows all three.
/// </summary>
[Serializable]
public class GroupMatching
{
    [SerializeField] GameObject _myObj;
    public RawImage[] listIconAvatar;
    public GameObject listAvatar;
    public GameObject effectCircle;

    public void Dissable()
    {
        listAvatar.gameObject.SetActive(false);
        effectCircle.SetActive(false);
    }

    public void Active()
    {
        listAvatar.gameObject.SetActive(true);
        effectCircle.SetActive(true);
        _myObj.SetActive(true);
    }
}
/// <summary>
/// Widgets of the found-opponent state; Dissable and Active toggle all eight together.
/// </summary>
[Serializable]
public class GroupMatchSuccess
{
    [SerializeField] GameObject _myObj;
    [SerializeField] GameObject _opponentObj;
    public Button decLineBtn;
    public Button reportBtn;
    public Button acceptBtn;
    public Image progressImg;
    public Text currentTimeTxt;
    public GameObject timeMatch;

    public void Dissable()
    {
        _myObj.SetActive(false);
        _opponentObj.SetActive(false);
        decLineBtn.gameObject.SetActive(false);
        reportBtn.gameObject.SetActive(false);
        acceptBtn.gameObject.SetActive(false);
        progressImg.gameObject.SetActive(false);
        currentTimeTxt.gameObject.SetActive(false);
		timeMatch.SetActive(false);
    }

    public void Active()
    {
        _myObj.SetActive(true);
        _opponentObj.SetActive(true);
        decLineBtn.gameObject.SetActive(true);
        reportBtn.gameObject.SetActive(true);
        acceptBtn.gameObject.SetActive(true);
        progressImg.gameObject.SetActive(true);
        currentTimeTxt.gameObject.SetActive(true);
		timeMatch.SetActive(true);
    }
}
public class FindMatchView : BaseView
{
    public Button backHomeBtn;
    public GroupMatching groupMatching;
    public GroupMatchSuccess groupMatchSuccess;
    [SerializeField] CanvasGroup _canvasGroupFindMathFake;
    [SerializeField] Text _tipText;
    [SerializeField] GameObject _tipObject;
    

    /// <summary>
    /// Raised from Finding with the current search gender. It is static so listeners need no
    /// reference to the view.
    /// </summary>
    public delegate void SetIconGenderEvent(int genderIndex);
    public static event SetIconGenderEvent setIconGenderAction;


    /// <summary>
    /// Start positions; RunAvatar picks one at random for each avatar icon it animates toward the
    /// centre.
    /// </summary>
    [SerializeField] Vector2[] listPosActive;

    [SerializeField] GameObject _myObj;
    [SerializeField] GameObject _opponentObj;

    public AvatarBox myAvatarBox;
    public AvatarBox opponentAvatarBox;
    public Text myNameTxt;
    public Text opponentNameTxt;

    /// <summary>
    /// avatarActive counts icons currently flying in. limitAvatar gates whether RunAvatar makes
    /// another pass over the icon array.
    /// </summary>
    int avatarActive = 0;
    int limitAvatar = 7;

    /// <summary>
    /// timeConnect is the accept window in seconds. timer counts up in Update while an opponent is
    /// shown and is reset in ShowProfile.
    /// </summary>
    float timeConnect = 15f;
    float timeSkip = 2.5f;
    float timer = 0;

    bool isConnected;

    private Transform canvasUIOverlay;

    private bool isCheckSkip;
    private bool isCheckSkipAddHome;

    private bool isFoundOpponent;

    /// <summary>
    /// Each side's acceptance. ProcessPair connects only when both are true, and KeepFinding clears
    /// both.
    /// </summary>
    private bool _myReady;
    private bool _opponentReady;
    private ContactData _contact;
    /// <summary>
    /// Handle for the connection coroutine, so a repeated pairing restarts it instead of running
    /// two.
    /// </summary>
    private Coroutine _connectTwillio;
    /// <summary>
    /// Set when the local user accepts and cleared when a new search starts. It decides whether an
    /// opponent disconnect is logged as an accepted-then-failed match.
    /// </summary>
    private bool _isYesButtonForTracking;

    /// <summary>
    /// Resets readiness and starts the first search. The fake overlay fades to transparent over
    /// 0.5s after a 0.5s delay.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.act_seaching);
        groupMatchSuccess.decLineBtn.gameObject.SetActive(false);
        groupMatchSuccess.acceptBtn.gameObject.SetActive(false);

        _myReady = false;
        _opponentReady = false;

        this.Finding();

        Model.Instance.BlurSettingTemp = true;

        _canvasGroupFindMathFake.DOFade(0, 0.5f).SetDelay(0.5f);

        AnalyticManager.CountForeach();
    }

    /// <summary>
    /// Starts the endless avatar animation and shows the searching group with the player's own
    /// avatar and name.
    /// </summary>
    protected override void OnActive()
    {
        base.OnActive();
        StartCoroutine(RunAvatar());
        groupMatchSuccess.Dissable();
        groupMatching.Active();
        myAvatarBox.UpdateData(PlayerManager.Instance.Player.avatars[0].avatar);
        myNameTxt.text = PlayerManager.Instance.Player.displayName;
    }

    /// <summary>
    /// Every listener added here is removed in OnRemoveEvent, so the two must stay paired.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        groupMatchSuccess.decLineBtn.onClick.AddListener(this.onDeclineClick);
        backHomeBtn.onClick.AddListener(this.onBackHomeClick);
        groupMatchSuccess.reportBtn.onClick.AddListener(onReportClick);
        groupMatchSuccess.acceptBtn.onClick.AddListener(onAcceptClick);
        FindMatchManager.Instance.foundOpponent.AddListener(OnFoundOpponentHandler);
        FindMatchManager.Instance.OpponentDisconnectHandler.AddListener(OnOpponentDisconnectHandler);
        FindMatchManager.Instance.OpponentReadyHander.AddListener(OnOpponentReadyHander);
        SingletonComponent<TwilioController>.Instance.OnReceiveFrameEvent += this.onConnected;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        groupMatchSuccess.decLineBtn.onClick.RemoveListener(this.onDeclineClick);
        backHomeBtn.onClick.RemoveListener(this.onBackHomeClick);
        groupMatchSuccess.reportBtn.onClick.RemoveListener(onReportClick);
        groupMatchSuccess.acceptBtn.onClick.RemoveListener(onAcceptClick);
        FindMatchManager.Instance.foundOpponent.RemoveListener(OnFoundOpponentHandler);
        SingletonComponent<TwilioController>.Instance.OnReceiveFrameEvent -= this.onConnected;
        FindMatchManager.Instance.OpponentReadyHander.RemoveListener(OnOpponentReadyHander);
        FindMatchManager.Instance.OpponentDisconnectHandler.RemoveListener(OnOpponentDisconnectHandler);
    }

    

    private void onDeclineClick()
    {
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_FIND_MATCH_NO, AnalyticManager.ForeachTime, true);
        this.KeepFinding();
    }

    /// <summary>
    /// Remote half of the handshake: marks the opponent ready and pairs if the local user already
    /// accepted.
    /// </summary>
    private void OnOpponentReadyHander()
    {
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_FIND_MATCH_YES_SUCCESS, AnalyticManager.ForeachTime, true);
        _opponentReady = true;
        ProcessPair();
    }

    private void UpdateTip()
    {
        _tipText.text = TipConfig.TIPS[UnityEngine.Random.Range(0, TipConfig.TIPS.Length)];
    }
    /// <summary>
    /// The found-state UI is refreshed on every call. Only the first opponent since the last reset
    /// is stored, starts the countdown, stops the search coroutine and is tracked. A repeat while
    /// _contact is set returns early.
    /// </summary>
    private void OnFoundOpponentHandler(ContactData contactData)
    {

        groupMatching.Dissable();
        groupMatchSuccess.Active();
        opponentAvatarBox.UpdateData(contactData.id, contactData.avatarURL);
        opponentNameTxt.text = contactData.name;
        _tipObject.gameObject.SetActive(false);

        Debug.Log("onFoundOpponent");
        this.isFoundOpponent = true;
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.act_matching);

        if (_contact != null)
        {
            return;
        }
        _contact = contactData;
        this.ShowProfile(_contact);
        StopFinding();
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_FIND_MATCH_SUCCESS, AnalyticManager.ForeachTime, true);
        AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.GENDER_MATCH, new AnalyticManager.AnalyticData("search_gender", Model.Instance.SearchGender));
    }

    /// <summary>
    /// Waits 2 seconds, sets up the local video track, waits one frame, then asks the controller to
    /// join the room. The callback runs right after ConnectToTwilio returns.
    /// </summary>
    private IEnumerator TE_ConnectTwilio(string twilioAccessToken, string twilioRoomName, Action callback)
    {
        yield return new WaitForSeconds(2f);

        SingletonComponent<TwilioController>.Instance.SetupLocalVideoTrack();
        yield return null;

        SingletonComponent<TwilioController>.Instance.ConnectToTwilio(twilioAccessToken, twilioRoomName);

        if (callback != null)
        {
            callback.Invoke();
        }
    }
    /// <summary>
    /// Runs forever. Whenever fewer than limitAvatar icons are in flight, it walks the icon array
    /// and, 0.35s apart, launches each inactive icon from a random start position toward the centre
    /// over 2 seconds. The cap is checked once per pass over the array.
    /// </summary>
    IEnumerator RunAvatar()
    {
        while (true)
        {
            if (avatarActive < limitAvatar)
            {
                for (int i = 0; i < groupMatching.listIconAvatar.Length; i++)
                {
                    if (!groupMatching.listIconAvatar[i].gameObject.activeInHierarchy)
                    {
                        avatarActive += 1;
                        groupMatching.listIconAvatar[i].gameObject.SetActive(true);
                        groupMatching.listIconAvatar[i].transform.localPosition = listPosActive[UnityEngine.Random.Range(0, listPosActive.Length)];
                        groupMatching.listIconAvatar[i].transform.DOLocalMove(Vector2.zero, 2f).OnComplete(() => {
                            // When a tween finishes, every icon sitting exactly at the centre is
                            // hidden and counted off.
                            foreach (RawImage item in groupMatching.listIconAvatar)
                            {
                                if (item.transform.localPosition == Vector3.zero)
                                {
                                    // Moved off zero so a later completion scan does not count it
                                    // again; it gets a new start position when relaunched.
                                    item.transform.localPosition = Vector3.one;
                                    item.gameObject.SetActive(false);
                                    avatarActive -= 1;
                                }
                            }
                        });
                    }
                    yield return new WaitForSeconds(0.35f);
                }
            }
            // Yields a frame per loop so the coroutine never blocks while the cap is reached.
            yield return null;
        }
    }

    Coroutine findmatch_Corotine;
    void StopFinding()
    {
        if (findmatch_Corotine != null)
            StopCoroutine(findmatch_Corotine);
    }

    /// <summary>
    /// Refreshes the player status through the status controller when the view is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameSparkController.Instance.UpdateStatus();
    }

    /// <summary>
    /// The fill runs from 0 to 1 over timeConnect seconds. With timer 3.7 the label shows 15 - 3 =
    /// "12". Reaching 15 calls KeepFinding, which clears isFoundOpponent, so the timeout fires once
    /// per opponent.
    /// </summary>
    void Update()
    {
        if (isFoundOpponent == true)
        {
            timer += Time.deltaTime;
            groupMatchSuccess.progressImg.fillAmount = timer / timeConnect;
            groupMatchSuccess.currentTimeTxt.text = string.Format("{0:00}", ((int)timeConnect) - ((int)timer));
            if (timer >= timeConnect)
            {
                KeepFinding();
            }
        }
    }

    /// <summary>
    /// Any search gender other than 10 with gems below Config.GEM_SEARCH shows an alert, but the
    /// search still proceeds. An earlier search coroutine is stopped first, so at most one is
    /// pending.
    /// </summary>
    void Finding()
    {
        _tipObject.gameObject.SetActive(true);
        UpdateTip();

        if (Model.Instance.SearchGender != 10 && PlayerManager.Instance.Player.gem < Config.GEM_SEARCH)
        {
            Extension.ShowAlert("Not enough gold, switch to both finding.");
        }
        
        if (setIconGenderAction != null)
            setIconGenderAction(Model.Instance.SearchGender);
        if (findmatch_Corotine != null)
            StopCoroutine(findmatch_Corotine);
        findmatch_Corotine = StartCoroutine(IE_FindindMatch());
        isConnected = false;
    }
    /// <summary>
    /// Clears the accept flag, waits one second, logs analytics, then requests a quick match in the
    /// same country.
    /// </summary>
    IEnumerator IE_FindindMatch()
    {
        _isYesButtonForTracking = false;
        yield return new WaitForSeconds(1);
        AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.FIND_QUICK_MATCH);
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_FIND_MATCH, AnalyticManager.ForeachTime, true);
        FindMatchManager.Instance.FindQuickMatch(RegionType.SameCountry, null);
    }

    /// <summary>
    /// Shared by decline, timeout and opponent disconnect. It returns the UI to searching, tells
    /// the current opponent about the disconnect, forgets them, resets readiness and starts a new
    /// search.
    /// </summary>
    void KeepFinding()
    {
        Debug.Log("ncl onSkipFindClick");
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        isConnected = false;
        isFoundOpponent = false;
        groupMatchSuccess.Dissable();
        groupMatching.Active();

        if (_contact != null)
        {
            FindMatchManager.Instance.SendDisconnect(_contact.id, null);
            _contact = null;
        }

        _myReady = false;
        _opponentReady = false;
        this.Finding();
    }

    /// <summary>
    /// Leaves any joined video room before searching again.
    /// </summary>
    private void OnOpponentDisconnectHandler()
    {
        Debug.Log("onDisconnectAndFind Constant.isFinding = " + Constant.isFinding);
        if (_isYesButtonForTracking)
        {
            AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_FIND_MATCH_YES_FAILED, AnalyticManager.ForeachTime, true);
        }
        DisconnectTwillio();
        KeepFinding();
    }

    private void DisconnectTwillio()
    {
        if (SingletonComponent<TwilioController>.Instance.IsConnectedToRoom)
            SingletonComponent<TwilioController>.Instance.Disconnect();
    }

    /// <summary>
    /// Set by the first received video frame.
    /// </summary>
    void onConnected()
    {
        Debug.Log("OnReceiveFrameEvent");
        isConnected = true;
    }

    /// <summary>
    /// Disables the button against repeated taps, notifies the opponent if one is held, and leaves
    /// for the home scene.
    /// </summary>
    void onBackHomeClick()
    {
        Debug.Log("onBackHomeClick");
        Constant.isFinding = false;
        DisconnectTwillio();
        if (_contact != null)
        {
            FindMatchManager.Instance.SendDisconnect(_contact.id, null);
        }
        _contact = null;
        backHomeBtn.interactable = false;

        GameSparkController.Instance.UpdateStatus();

        Controller.Instance.GotoHomeScene();
    }

    /// <summary>
    /// Registers the partner, then (re)starts the connection coroutine, whose callback opens the
    /// video connect scene.
    /// </summary>
    private void PairWithOpponent()
    {
        Debug.Log("facedance onPlayWithOpponent");

        VideoQuickMatchManager.Instance.SetParner(_contact, false);
        if (_connectTwillio != null)
            StopCoroutine(_connectTwillio);

        _connectTwillio = StartCoroutine(TE_ConnectTwilio(FindMatchManager.Instance.TwilioAccessToken, FindMatchManager.Instance.TwilioRoomName,
            () =>
            {
                Controller.Instance.GotoVideoConnect();
            }));
    }


    void HideProfile()
    {
    }

    /// <summary>
    /// Marks the start of the accept window by zeroing the countdown and clearing the skip and
    /// connection flags.
    /// </summary>
    void ShowProfile(ContactData contact)
    {
        Debug.Log("ncl onLoadInfoOpponent");
        timer = 0f;
        isCheckSkip = false;
        isCheckSkipAddHome = false;
        isConnected = false;
    }

    void onReportClick()
    {
        Controller.Instance.ReportUser(_contact, null);
    }

    /// <summary>
    /// Hides both buttons, so the user can accept only once per opponent, and sends the acceptance
    /// before checking for a pair.
    /// </summary>
    void onAcceptClick()
    {
        _myReady = true;
        _isYesButtonForTracking = true;
        FindMatchManager.Instance.SendAcceptMatching(_contact.id);
        groupMatchSuccess.acceptBtn.gameObject.SetActive(false);
        groupMatchSuccess.decLineBtn.gameObject.SetActive(false);
        ProcessPair();
    }

    /// <summary>
    /// Called from both the local accept and the remote ready event, so whichever arrives second
    /// triggers the pairing.
    /// </summary>
    private void ProcessPair()
    {
        if (_myReady && _opponentReady)
        {
            this.PairWithOpponent();
        }
    }
}
/// <summary>
/// Looks up the icon by the gift id turned into a string; SetNativeSize resizes the image to the
/// sprite's pixel size.
/// </summary>
public class GiftInfoItem : EnhancedScrollerCellView
{
    public Image icon;
    public Text count;

    public void SetData(GiftManager.MyGiftData data)
    {
        count.text = data.count.ToString();
        icon.sprite = SingletonMono<LoadIcons>.Instance.GetIcon($"{data.gift_id}");
        icon.SetNativeSize();
    }
}
public class GiftInfoView : BaseView, EnhancedUI.EnhancedScroller.IEnhancedScrollerDelegate
{
    public EnhancedScroller myScroller;
    public GiftInfoItem giftInfoItem;
    /// <summary>
    /// Reads the manager's gift list on every access, so counts and cells reflect the list at the
    /// moment the scroller asks.
    /// </summary>
    IList<GiftManager.MyGiftData> _data => GiftManager.Instance.MyGifts;
    public Text textReciveGift;

    void Awake()
    {
        myScroller.Delegate = this;
    }

    protected override void OnInit()
    {
        base.OnInit();
        // An empty list shows the empty-state text instead of cells.
        if(_data.Count <= 0)
        {
            textReciveGift.gameObject.SetActive(true);
        }
        else
        {
            textReciveGift.gameObject.SetActive(false);
        }
        // Centres the content pivot.
        myScroller.ScrollRect.content.pivot = new Vector2(0.5f, 0.5f);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
    }

    protected override void OnActive()
    {
        base.OnActive();
        
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every gift row uses the same height of 250 units.
        return 250f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        GiftInfoItem cell = scroller.GetCellView(giftInfoItem) as GiftInfoItem;
        cell.SetData(_data[dataIndex]);
        return cell;
    }
}
