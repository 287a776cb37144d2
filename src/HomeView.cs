/*
 * Runs the home screen. On init it hides the filter panel and its close buttons, shows or blinks a
 * tutorial hint, records a sign-up funnel step, may show an update bonus popup, and one second
 * later calls Model.Instance.SetTutorial. OnAddEvent and OnRemoveEvent attach and detach the same
 * listeners on buttons, managers and the swipe detector, so the two lists must stay matched.
 * OnActive and OnDeactive turn the face core on and off as the view shows and hides. Most click
 * handlers open a named popup through PopupManager or change screen through Controller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Zalvevik.Common;
using Zalvevik.Common.Popup;
using ImageVideoContactPicker;

public class HomeView : BaseView
{
    /// <summary>
    /// Static, so these flags are shared by every HomeView and keep their values when the view is
    /// created again.
    /// </summary>
    private static bool _autoOpenHistory;
    private static bool _openHistory;

    public Button filterBtn;
    public Button filterCloseBtn;
    public Button tapFilterCloseBtn;

    [SerializeField]
    private FilterView _filterView;

    [SerializeField]
    private SwipeDirection _direction;

    [SerializeField]
    private GameObject _findTutorialObject;

    /// <summary>
    /// Static, so the first HomeView init takes the first-time branch and every later init starts
    /// the blinking coroutine instead.
    /// </summary>
    private static bool _tutorialFirstTime = true;

    /// <summary>
    /// Sets both flags only when both are still false. No shown code clears them, so after the
    /// first call they stay true.
    /// </summary>
    public static void SetTutorialHistory()
    {
        if (_autoOpenHistory == false && _openHistory == false)
        {
            _openHistory = true;
            _autoOpenHistory = true;
        }
    }

    protected override void OnInit()
    {
        base.OnInit();

        _filterView.gameObject.SetActive(false);
        filterCloseBtn.gameObject.SetActive(false);
        tapFilterCloseBtn.gameObject.SetActive(false);

        // Calls the handlers directly once, so the view reflects the current gift, unread and ads
        // state before any event fires.
        DailyGiftManager_UpdateCanGetGiftHandler(DailyGiftManager.Instance.IsCanGetGift);
        OnUpdateUnreadHandler();
        OnReceiveRewardAdsHandler();

        SingletonMono<AnalyticManager>.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_SIGN_UP_COMPLETED, 0, false);

        // First init: the hint is simply shown and the flag is cleared. Later inits: the hint
        // blinks through IE_AnimationTutorial.
        if (_tutorialFirstTime == false)
        {
            StartCoroutine(IE_AnimationTutorial());
        }
        else
        {
            _tutorialFirstTime = false;
            _findTutorialObject.SetActive(true);
        }

        if (Model.Instance.GetUpdatePlayerComplete() == true)
        {
            PopupManager.Instance.ShowPopup("BonusUpdateInfo", null, 0f);
        }

        // SetTutorial runs one second after init rather than at once.
        GameUtils.RunDelay(this, () =>
        {
            Model.Instance.SetTutorial();

        }, 1f);
    }

    /// <summary>
    /// Loops without end: 10 seconds after start the hint hides, 10 seconds later it shows, and so
    /// on. Like any Unity coroutine, it stops when this GameObject is disabled or destroyed.
    /// </summary>
    IEnumerator IE_AnimationTutorial()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            _findTutorialObject.SetActive(false);
            yield return new WaitForSeconds(10);
            _findTutorialObject.SetActive(true);
        }
    }

    protected override void OnActive()
    {
        base.OnActive();

        SingletonComponent<FaceCore>.Instance.TurnOnFaceCore(0f);
    }

    protected override void OnDeactive()
    {
        base.OnDeactive();
        SingletonComponent<FaceCore>.Instance.TurnOffFaceCore();
    }

    /// <summary>
    /// Each listener added here must be removed in OnRemoveEvent with the same method. Otherwise
    /// the managers keep calling a view that is gone.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        filterBtn.onClick.AddListener(onFilterClick);
        filterCloseBtn.onClick.AddListener(onFilterClose);
        tapFilterCloseBtn.onClick.AddListener(onFilterClose);

        FriendManager.Instance.UpdateFriendHandler.AddListener(OnUpdateFriendHandler);
        DailyGiftManager.Instance.UpdateCanGetGiftHandler += DailyGiftManager_UpdateCanGetGiftHandler;
        PopupManager.Instance.UpdatePopupHandler += PopupManager_UpdatePopupHandler;
        MessageManager.Instance.UpdateUnreadHandler.AddListener(OnUpdateUnreadHandler);
        FriendManager.Instance.UpdateRequestFriendHandler.AddListener(OnUpdateRequestFriendHandler);
        AdsController.instance.ReceiveRewardAdsHandler += OnReceiveRewardAdsHandler;
        PlayerManager.Instance.ChangeGenHandler.AddListener(OnChangeGenHandler);

        _direction.SwipeHandler += OnSwipeHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        // Removes exactly the listeners added in OnAddEvent, in the same order.
        filterBtn.onClick.RemoveListener(onFilterClick);
        filterCloseBtn.onClick.RemoveListener(onFilterClose);
        tapFilterCloseBtn.onClick.RemoveListener(onFilterClose);

        FriendManager.Instance.UpdateFriendHandler.RemoveListener(OnUpdateFriendHandler);
        DailyGiftManager.Instance.UpdateCanGetGiftHandler -= DailyGiftManager_UpdateCanGetGiftHandler;
        PopupManager.Instance.UpdatePopupHandler -= PopupManager_UpdatePopupHandler;
        MessageManager.Instance.UpdateUnreadHandler.RemoveListener(OnUpdateUnreadHandler);
        FriendManager.Instance.UpdateRequestFriendHandler.RemoveListener(OnUpdateRequestFriendHandler);
        AdsController.instance.ReceiveRewardAdsHandler -= OnReceiveRewardAdsHandler;
        PlayerManager.Instance.ChangeGenHandler.RemoveListener(OnChangeGenHandler);

        _direction.SwipeHandler -= OnSwipeHandler;
    }

    /// <summary>
    /// Only a positive change shows the ReceiveCoin popup. For example, 5 builds its data with
    /// ReceiveCoinPopup.BuildData(5); 0 or any negative value shows nothing.
    /// </summary>
    private void OnChangeGenHandler(int change)
    {
        if (change > 0)
        {
            PopupManager.Instance.ShowPopup(
                "ReceiveCoin",
                ReceiveCoinPopup.BuildData(change), 0f);
        }
    }

    private void OnReceiveRewardAdsHandler()
    {
    }

    /// <summary>
    /// Unread-message, friend-request and friend-list events all lead to the same
    /// OnUpdateMessageAndFriendRequest refresh.
    /// </summary>
    private void OnUpdateUnreadHandler()
    {
        OnUpdateMessageAndFriendRequest();
    }

    private void OnUpdateRequestFriendHandler()
    {
        OnUpdateMessageAndFriendRequest();
    }

    private void OnUpdateFriendHandler()
    {
        OnUpdateMessageAndFriendRequest();
    }

    private void OnUpdateMessageAndFriendRequest()
    {
    }

    void OnShowReplayPopup()
    {
        VideoLocalManager.Instance.CallShowPopup();
    }

    void PopupManager_UpdatePopupHandler()
    {
    }

    private void DailyGiftManager_UpdateCanGetGiftHandler(bool isCan)
    {
    }

    void onViewAdsClick()
    {
        // The completion callback ignores its result.
        AdsController.instance.ShowVideoAds(complete => { });
    }

    void OnSwipeHandler(Swipe swipe)
    {
    }

    void onBuyGemClick() { PopupManager.Instance.ShowPopup("Shop", null, 0f); }

    public void onFindMatchClick()
    {
        Debug.Log("Find Match");
    }

    /// <summary>
    /// Opens the filter panel through its BaseEffect and swaps the buttons: both close buttons
    /// appear and the filter button hides. onFilterClose undoes each step.
    /// </summary>
    void onFilterClick()
    {
        _filterView.GetComponent<BaseEffect>().ShowEffect();
        filterCloseBtn.gameObject.SetActive(true);
        tapFilterCloseBtn.gameObject.SetActive(true);
        filterBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the tap sound, hides the panel through its BaseEffect and restores the buttons to
    /// their state after init.
    /// </summary>
    void onFilterClose()
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);

        _filterView.gameObject.GetComponent<BaseEffect>().HideEffect(false);
        filterCloseBtn.gameObject.SetActive(false);
        tapFilterCloseBtn.gameObject.SetActive(false);
        filterBtn.gameObject.SetActive(true);
    }

    void onContactClick()
    {
        PopupManager.Instance.ShowPopup("Chat", null, 0f);
    }


    void closeHistoryTop()
    {
    }

    void discoverClick()
    {
        Controller.Instance.GotoDiscover();
    }
    void onDailyGift()
    {
        Debug.Log("onDailyGift");
        PopupManager.Instance.ShowPopup("DailyGift", null, 0f);
    }
    void onSettingSearch()
    {
        Debug.Log("onSettingSearch");
        PopupManager.Instance.ShowPopup("SearchSetting", null, 0f);
    }

    private void onHintGameClick()
    {
        Debug.Log("onHintGameClick");
    }

    public void onGameCenterClick()
    {
        PopupManager.Instance.ShowPopup("GameCenter", null, 0f);
        // Logs the solo-mode button event after the GameCenter popup is requested.
        SingletonMono<AnalyticManager>.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.BUTTON_SOLO_MODE);
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding V triggers
        // GotoVideoConnect once per press.
        if (Input.GetKeyDown(KeyCode.V))
        {
            Controller.Instance.GotoVideoConnect();
        }
    }
}
