/*
 * Shows the signed-in player's profile and acts as a hub to other popups. On each show it scrolls
 * to the top, fills the texts, gender and flag images and avatar from PlayerManager's current
 * player, and sets the blur switch from Model. After that, the fields refresh whenever
 * PlayerManager raises UpdatePlayerHandler. OnAddEvent and OnRemoveEvent attach and detach the
 * same handlers in matching pairs, so repeated shows don't stack listeners. The daily gift marker
 * is set once from DailyGiftManager at init and then follows that manager's change event.
 */
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;

public class ProfilePopup : BasePopup
{
    /// <summary>
    /// Shows the blur setting held by Model; toggling it writes the new value back through
    /// OnSwitchButtonHandler.
    /// </summary>
    [SerializeField]
    private SwitchButton _switchButton;
    public Text likeTxt;
    public Text gemTxt;
    public Text nameTxt;
    public Text ageTxt;
    public Text locationTxt;
    public Text idTxt;
    public Button uploadImageBtn;
    [SerializeField]
    private AvatarBox _avatar;
    [SerializeField]
    private Image _imageGender;
    [SerializeField]
    private Image _imageFlag;
    [SerializeField]
    private Button btnGameCenter;
    [SerializeField]
    private Button btnShop;
    [SerializeField]
    private Button btnGift;
    [SerializeField]
    private Button btnVideoReplay;
    [SerializeField]
    private Button btnLogout;
    [SerializeField]
    private Button btnHistory;
    [SerializeField]
    private GameObject goGift;
    [SerializeField]
    private Sprite[] _spriteGenders;
    [SerializeField]
    private ScrollRect _scrollRect;

    private bool isAnim = false;
    /// <summary>
    /// Player currently on screen, replaced on every call to updatePlayerInfo.
    /// </summary>
    private PlayerInfo _playerInfo;

    public override string PopupName
    {
        get
        {
            return "Profile";
        }
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        // A normalized position of (0, 1) is the top-left of the content, so each show starts
        // scrolled to the top.
        _scrollRect.normalizedPosition = new Vector2(0, 1);
        _playerInfo = PlayerManager.Instance.Player;
        updatePlayerInfo(_playerInfo);
        _switchButton.SetData(Model.Instance.BlurSetting);
        // Only the first avatar entry with slot 0 is shown; if no entry has slot 0, the avatar box
        // keeps whatever it showed before.
        for (int a = 0; a < _playerInfo.avatars.Count; a++)
        {
            if (_playerInfo.avatars[a].slot == 0)
            {
                _avatar.UpdateData(_playerInfo.avatars[a].avatar);
                break;
            }
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Sets the marker from the current state, because the change event reports only later
        // changes.
        DailyGiftManager_UpdateCanGetGiftHandler(DailyGiftManager.Instance.IsCanGetGift);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        PlayerManager.Instance.UpdatePlayerHandler.AddListener(updatePlayerInfo);
        uploadImageBtn.onClick.AddListener(onEditClick);
        _switchButton.SwitchButtonHandler += OnSwitchButtonHandler;
        btnShop.onClick.AddListener(onShopClick);
        btnGift.onClick.AddListener(onDailyGift);
        btnLogout.onClick.AddListener(LogoutClicked);
        DailyGiftManager.Instance.UpdateCanGetGiftHandler += DailyGiftManager_UpdateCanGetGiftHandler;
        btnVideoReplay.onClick.AddListener(onShowVideoLocalClick);
        btnGameCenter.onClick.AddListener(onGameCenterClick);
        btnHistory.onClick.AddListener(onHistoryCellClick);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        PlayerManager.Instance.UpdatePlayerHandler.RemoveListener(updatePlayerInfo);
        uploadImageBtn.onClick.RemoveListener(onEditClick);
        btnShop.onClick.RemoveListener(onShopClick);
        btnGift.onClick.RemoveListener(onDailyGift);
        btnLogout.onClick.RemoveListener(LogoutClicked);
        _switchButton.SwitchButtonHandler -= OnSwitchButtonHandler;
        DailyGiftManager.Instance.UpdateCanGetGiftHandler -= DailyGiftManager_UpdateCanGetGiftHandler;
        btnVideoReplay.onClick.RemoveListener(onShowVideoLocalClick);
        btnGameCenter.onClick.RemoveListener(onGameCenterClick);
        btnHistory.onClick.RemoveListener(onHistoryCellClick);
    }

    private void onShowVideoLocalClick()
    {
        VideoLocalManager.Instance.CallShowPopup();
    }

    /// <summary>
    /// The gift marker is visible only while DailyGiftManager reports that a gift can be claimed.
    /// </summary>
    private void DailyGiftManager_UpdateCanGetGiftHandler(bool isCan)
    {
        goGift.SetActive(isCan);
    }

    public void onGameCenterClick()
    {
        PopupManager.Instance.ShowPopup("GameCenter");
        // Besides opening the popup, this logs an analytics event for the button.
        AnalyticManager.Instance.EventTracking(AnalyticManager.EventTrackingFaceConnect.BUTTON_SOLO_MODE);
    }

    private void OnSwitchButtonHandler(bool value)
    {
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        // The sound plays on every toggle, before the new value is stored.
        Model.Instance.SetBlurSetting(value);
    }

    private void onShopClick()
    {
        PopupManager.Instance.ShowPopup("Shop");
    }

    private void onDailyGift()
    {
        PopupManager.Instance.ShowPopup("DailyGift");
    }

    private void onHistoryCellClick()
    {
        PopupManager.Instance.ShowPopup("HistoryFriendRequest");
    }

    /// <summary>
    /// Called on show and by PlayerManager's update event. gender is used directly as an index into
    /// _spriteGenders, so it must lie within that array; for example, gender 1 picks the second
    /// sprite. SetNativeSize resizes each image to its new sprite, because gender and flag sprites
    /// may differ in size.
    /// </summary>
    private void updatePlayerInfo(PlayerInfo playerInfo)
    {
        _playerInfo = playerInfo;
        likeTxt.text = _playerInfo.like.ToString();
        gemTxt.text = _playerInfo.gem.ToString();
        nameTxt.text = _playerInfo.displayName;
        _imageGender.sprite = _spriteGenders[playerInfo.gender];
        _imageGender.SetNativeSize();
        ageTxt.text = _playerInfo.age.ToString();
        locationTxt.text = _playerInfo.countryCode;
        _imageFlag.sprite = LoadIcons.Instance.GetFlag(playerInfo.countryCode);
        _imageFlag.SetNativeSize();
        // For example, an id of 42 is shown as "ID: 42".
        idTxt.text = "ID: " + playerInfo.id;
        for (int a = 0; a < _playerInfo.avatars.Count; a++)
        {
            if (_playerInfo.avatars[a].slot == 0)
            {
                _avatar.UpdateData(_playerInfo.avatars[a].avatar);
                break;
            }
        }
    }

    private void onEditClick()
    {
        // Bound to uploadImageBtn in OnAddEvent.
        PopupManager.Instance.ShowPopup("UpdateInfo");
    }

    // The name and age edit (EditProfile), wired in the scene.
    public void onEditProfileClick()
    {
        PopupManager.Instance.ShowPopup(PopupConfig.EDIT_PROFILE);
    }

    /// <summary>
    /// Bound to btnLogout in OnAddEvent and also public, so other callers can trigger it.
    /// </summary>
    public void LogoutClicked()
    {
        Controller.Instance.Logout();
    }
}
