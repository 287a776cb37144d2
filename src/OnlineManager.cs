using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The online lobby scene (OnlineRegister): its panels, the player's lobby choices and the search
/// for players to challenge. Instance is null outside that scene.
/// </summary>
public class OnlineManager : MonoBehaviour
{
    public static OnlineManager Instance;

    [Header("PANELS")]
    public PanelManager PanelManager;
    public TopBarManager TopBarManager;
    public PanelLogin PanelLogin;
    public PanelSelectSex PanelSelectSex;
    public PanelQuickPlay PanelQuickPlay;
    public PanelChallenge PanelChallenge;
    public PanelFinding PanelFinding;
    public BottomBarOnlineRegister bottomBarOnlineRegister;
    public ListItemInfoUser listItemInfoUser;

    [Header("AVATAR UPLOAD")]
    public PickerController PickerController;
    public DragImage DragImage;
    public CropSprite CropSprite;
    public GameObject GOUpload;

    [Header("AVATARS")]
    public Sprite SpriteMale;
    public Sprite SpriteFemale;
    /// <summary>
    /// Listed players' avatars by player id.
    /// </summary>
    public Dictionary<string, Sprite> DictionarySpriteAvatar = new Dictionary<string, Sprite>();

    [Header("STATE")]
    public StatusAvatar StatusAvatar;
    public ChallengeGender ChallengeGender;
    public MyGender MyGender;
    public bool IsLoginComplete;
    public bool IsGetResultFromServerSuccess;
    public bool isLockScrollInGender;

    private Tween _tweenDelayCallSendRequest;
    private float _findingStartTime;
    private Coroutine _coroutineFacebookAvatar;
    private bool _quickPlayShown;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameSparksLoginManager.UserInfo info = GameSparksLoginManager.Instance.userinfo;
        StatusAvatar = (StatusAvatar)info.StatusAvatar;
        ChallengeGender = (ChallengeGender)info.ChallengeGender;
        MyGender = info.genderNum == 0 ? MyGender.Female : MyGender.Male;
        MatchMakingPlayer.Instance.Clear();

        // Opens the tab the player chose before the scene was loaded.
        if (GameManager.PreviousScene == PreviousScene.QUICK)
        {
            bottomBarOnlineRegister.HandleSwitchQuick();
        }
        else
        {
            bottomBarOnlineRegister.HandleSwitchOnline();
        }
    }

    void Update()
    {
        // Each entry to the quick match screen is counted once it has been shown.
        bool shown = PanelQuickPlay.gameObject.activeInHierarchy;
        if (shown && !_quickPlayShown)
        {
            GameSparksLoginManager.Instance.AddPlayQuickPlayCount();
        }
        _quickPlayShown = shown;
    }

    void OnDestroy()
    {
        ResetTweenDelayCallSendRequest();
        MatchMakingPlayer.Instance.OnActionHandleGetResultFromeServer = delegate { };
        if (Instance == this)
        {
            Instance = null;
        }
    }

    #region Finding players

    /// <summary>
    /// Starts a search for players to challenge. It asks again every few seconds while nobody is
    /// found, and gives up after TIME_OUT_FINDING.
    /// </summary>
    public void SendRequest()
    {
        _findingStartTime = Time.time;
        RequestPlayers();
    }

    void RequestPlayers()
    {
        ResetTweenDelayCallSendRequest();
        IsGetResultFromServerSuccess = false;
        MatchMakingPlayer.Instance.OnActionHandleGetResultFromeServer = HandleGetResultFromeServer;
        MatchMakingPlayer.Instance.RequestPlayersOnline(GameSparksLoginManager.Instance.userinfo.userID, ChallengeGender);
    }

    public void HandleGetResultFromeServer(bool isResult)
    {
        ResetTweenDelayCallSendRequest();
        if (isResult)
        {
            IsGetResultFromServerSuccess = true;
            // The finding screen stays a moment before the players are shown.
            _tweenDelayCallSendRequest = DOVirtual.DelayedCall(OnlineManagerVariable.TIME_DELAY_SHOW_RESULT, ShowResult);
        }
        else if (Time.time - _findingStartTime < OnlineManagerVariable.TIME_OUT_FINDING)
        {
            _tweenDelayCallSendRequest = DOVirtual.DelayedCall(OnlineManagerVariable.TIME_DELAY_REQUEST_SERVER, RequestPlayers);
        }
        else
        {
            // Nobody to challenge: back to the gender choice.
            PanelFinding.StopFinding(() =>
            {
                PanelFinding.GetComponent<Canvas>().sortingOrder = -1;
                PanelSelectSex.TurnOnPanel();
            });
        }
    }

    void ShowResult()
    {
        _tweenDelayCallSendRequest = null;
        PanelFinding.StopFinding(() => { PanelFinding.GetComponent<Canvas>().sortingOrder = -1; });
        if (!TopBarManager.gameObject.activeInHierarchy)
        {
            TopBarManager.TurnOnPanel();
        }
        PanelChallenge.TurnOnPanel();
    }

    /// <summary>
    /// Cancels a pending repeat of the search or a pending display of its result.
    /// </summary>
    public void ResetTweenDelayCallSendRequest()
    {
        if (_tweenDelayCallSendRequest != null)
        {
            _tweenDelayCallSendRequest.Kill();
            _tweenDelayCallSendRequest = null;
        }
    }

    #endregion

    #region Facebook avatar

    /// <summary>
    /// Called by GameSparksLoginManager when its Facebook sign-in has ended, either way.
    /// </summary>
    public void HandleFacebookLogin()
    {
        IsLoginComplete = false;
        PanelLogin.LoginComplete();
        if (string.IsNullOrEmpty(GameSparksLoginManager.Instance.userinfo.fbID))
        {
            PanelLogin.SwitchLogin(false, PanelLogin.SpriteIconLogo);
            return;
        }

        if (_coroutineFacebookAvatar != null)
        {
            StopCoroutine(_coroutineFacebookAvatar);
        }
        _coroutineFacebookAvatar = StartCoroutine(WaitFacebookAvatar());
    }

    /// <summary>
    /// PanelLogin marks the login complete once the Facebook picture has arrived.
    /// </summary>
    IEnumerator WaitFacebookAvatar()
    {
        while (!IsLoginComplete)
        {
            yield return null;
        }

        _coroutineFacebookAvatar = null;
        GameSparksLoginManager.Instance.SetAvatar(PanelLogin.SpriteAvatarFB);
        PanelLogin.SwitchLogin(true, PanelLogin.SpriteAvatarFB);
    }

    #endregion
}
