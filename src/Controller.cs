/*
 * Acts as the persistent app-wide coordinator: it survives scene loads as a single instance, owns
 * the ordered list of data managers, and drives login, scene navigation, user reports and friend
 * requests. A successful login picks a scene, then initialises every manager and sets
 * _initService, which the once-per-second coroutine checks before polling invite times. Logout and
 * a server reconnect reset all managers and clear that flag. Each scene helper loads only when the
 * target differs from the current scene, and some also change the screen sleep timeout or trigger
 * side effects first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DigitalRubyShared;
using Zalvevik.Common.Popup;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Events;

public class Controller : BaseView
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys itself in Awake.
    /// </summary>
    public static Controller Instance;

    #region Local variables

    [SerializeField] private Texture2D _defaultAvatar;
    [SerializeField] private Texture2D _nonAvatar;


    /// <summary>
    /// Filled in OnInit; LoadDataForApp and ResetAllManager walk it in that insertion order.
    /// </summary>
    private List<BaseMananger> _manangers = new List<BaseMananger>();
    /// <summary>
    /// Recorded by the login success handlers and read by GotoHomeScene when it persists the login
    /// type.
    /// </summary>
    private bool _loginFacebook;
    /// <summary>
    /// True between LoadDataForApp and ResetAllManager; gates the per-second invite check.
    /// </summary>
    private bool _initService;

    #endregion

    private void Awake()
    {
        // Keeps one controller alive across scenes; a duplicate that arrives with a newly loaded
        // scene destroys its whole GameObject, not just this component.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
            GotoInitScene();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public Texture2D GetDefaultAvatar()
    {
        return _defaultAvatar;
    }

    public Texture2D GetNonAvatar()
    {
        return _nonAvatar;
    }

    protected override void OnInit()
    {
        base.OnInit();
        Application.targetFrameRate = 60;
        // FB.Init completes asynchronously, so ActivateApp runs in its callback once the SDK is
        // ready.
        FB.Init(()=>{
            FB.ActivateApp();
        });
        // Registration order here is the order in which InitData and ResetData run.
        _manangers.Add(DiscoverManager.Instance);
        _manangers.Add(PlayerManager.Instance);
        _manangers.Add(FriendManager.Instance);
        _manangers.Add(MessageManager.Instance);
        _manangers.Add(FindMatchManager.Instance);
        _manangers.Add(DailyGiftManager.Instance);
        _manangers.Add(GiftManager.Instance);
        AnalyticManager.Instance.TrackingFunnel(AnalyticManager.FunnelType.FUNNEL_OPEN_APP);
        StartCoroutine(IE_UpdateSeconds());
    }

    IEnumerator IE_UpdateSeconds()
    {
        // Runs for the controller's lifetime; the first check comes one second after start, and
        // ticks do nothing while services are not initialised.
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (_initService)
            {
                DiscoverManager.Instance.CheckInviteTime();
            }
        }
    }

    #region Event

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        // Each listener added here has a matching RemoveListener in OnRemoveEvent, so the two
        // lists must be kept in step.
        GameSparkController.Instance.ServerDisconnectHandler.AddListener(OnServerDisconnectHandler);
        GameSparkController.Instance.ReconnectServiceHandler.AddListener(OnReconnectServiceHandler);
        FriendManager.Instance.receiverFriendAccept.AddListener(OnReceiverFriendAcceptHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        GameSparkController.Instance.ServerDisconnectHandler.RemoveListener(OnServerDisconnectHandler);
        GameSparkController.Instance.ReconnectServiceHandler.RemoveListener(OnReconnectServiceHandler);
        FriendManager.Instance.receiverFriendAccept.RemoveListener(OnReceiverFriendAcceptHandler);
    }

    private void OnReceiverFriendAcceptHandler(ContactData contactData)
    {
        string message = "[FRIEND] has been accepted friend.";
        message = message.Replace("[FRIEND]", contactData.name);
        message.ShowAlert();
    }

    void OnReconnectServiceHandler()
    {
        // Managers are reset before returning to Init so that they hold no data from the old
        // session before the next login.
        ResetAllManager();
        GotoInitScene();
    }

    void OnServerDisconnectHandler()
    {
        // The message's callback is empty, so the user stays in the current scene.
        Debug.LogError("OnServerDisconnectHandler");
        "No internet".Message("Please check your internet connection!", () =>
        {
        });
    }
    #endregion

    public void ReportUser(ContactData contact, Action<bool> callback = null)
    {
        // The screenshot is taken first and passed to the report popup. When the report completes,
        // a confirmation is shown, the caller's callback receives the report result from that
        // message's callback, and the texture is destroyed right away rather than after the
        // message closes.
        CaptureScreenshot(texture =>
        {
            PopupManager.Instance.ShowPopup("Report", ReportPopup.Build(contact, complete =>
            {
                "Message".Message("Your report feedback has been sent! We are taking action.", () =>
                {
                    if (callback != null)
                        callback(complete);
                });
                if (texture != null)
                {
                    // The screenshot texture is created at runtime, so it is destroyed here to
                    // release its memory.
                    Destroy(texture);
                }
            }, texture));
        });
    }

    public void CaptureScreenshot(Action<Texture2D> callback)
    {
        StartCoroutine(IE_CaptureScreenshot(callback));
    }

    IEnumerator IE_CaptureScreenshot(Action<Texture2D> callback)
    {
        // Capturing must wait until the frame has finished rendering, otherwise the texture may
        // not hold the completed frame.
        yield return new WaitForEndOfFrame();
        var texture = ScreenCapture.CaptureScreenshotAsTexture();
        // Only the callback is delayed by half a second; the image was already captured.
        yield return new WaitForSeconds(0.5f);
        if (callback != null)
        {
            callback(texture);
        }
    }

    public void SendAddFriend(string id, Action<bool> callback)
    {
        // Both branches show the same prompt. With gem at or above 300 (300 passes, 299 does not),
        // confirming sends the request, and declining invokes no callback at all.
        if (PlayerManager.Instance.Player.gem >= Config.GEM_REQUEST_FRIEND)
        {
            "Notice".Confirm("You need [COIN] coins to send friend request".Replace("[COIN]", Config.GEM_REQUEST_FRIEND.ToString()), delegate(bool oke)
            {
                if (oke)
                {
                    FriendManager.Instance.SendRequestFriendHistory(id, res =>
                    {
                        if (res.HasErrors)
                        {
                            // The error message appears 0.5 s later, while callback(false) fires
                            // immediately.
                            GameUtils.RunDelay(this, () =>
                            {
                                "Something error!!!".Message("Send friend request error!!", null, 0f);
                            }, 0.5f);
                            if (callback != null)
                                callback(false);
                        }
                        else
                        {
                            "Has been sent request friend".ShowAlert();
                            if (callback != null)
                                callback(true);
                        }
                    });
                }
            });
        }
        else
        {
            "Notice".Confirm("You need [COIN] coins to send friend request".Replace("[COIN]", Config.GEM_REQUEST_FRIEND.ToString()), delegate(bool oke)
            {
                if (oke)
                    PopupManager.Instance.ShowPopup("Shop");
            });
            // Here the callback reports false at once, without waiting for the user's answer to
            // the shop prompt.
            if (callback != null)
                callback(false);
        }
    }

    #region Scene Navigator

    /// <summary>
    /// Every Goto method does nothing when its target scene is already current, so repeated calls
    /// never reload a scene.
    /// </summary>
    public void GotoInitScene()
    {
        if (SceneLoader.CurrentScene != "Init")
        {
            Debug.Log("Init");
            SceneLoader.LoadInstantly("Init");
        }
    }

    public void GotoLoginScene()
    {
        if (SceneLoader.CurrentScene != "Login")
        {
            Debug.Log("Login");
            SceneLoader.LoadInstantly("Login");
        }
    }

    public void GotoUpdateInfoScene()
    {
        if (SceneLoader.CurrentScene != "UpdateInfo")
        {
            Debug.Log("UpdateInfo");
            SceneLoader.LoadInstantly("UpdateInfo");
        }
    }

    public void GotoWelcome()
    {
        if (SceneLoader.CurrentScene != "Welcome")
        {
            Debug.Log("Home");
            SceneLoader.LoadInstantly("Welcome");
        }
    }

    public void GotoHomeScene()
    {
        if (SceneLoader.CurrentScene != "Home")
        {
            // Home, Discover and Notification restore the system sleep timeout; FindMatch,
            // VideoConnect and the face scenes keep the screen awake; Init, Login, UpdateInfo and
            // Welcome leave it unchanged.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Debug.Log("Home");
            // The login is persisted only on reaching Home, using the flag set by the login
            // handler; a user sent to UpdateInfo is persisted when they arrive here later.
            Model.Instance.SetLogin(_loginFacebook);
            FaceCore.Instance.TurnOnCamera();
            SceneLoader.LoadInstantly("Home");
        }
    }

    public void GotoFindMatch()
    {
        if (SceneLoader.CurrentScene != "FindMatch")
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Debug.Log("FindMatch");
            // Disconnects any existing quick-match session before entering matchmaking.
            VideoQuickMatchManager.Instance.SendDisconnect(null);
            SceneLoader.LoadInstantly("FindMatch");
        }
    }

    public void GotoDiscover()
    {
        if (SceneLoader.CurrentScene != "Discover")
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            SceneLoader.LoadInstantly("Discover");
        }
    }

    public void GotoNotification()
    {
        if (SceneLoader.CurrentScene != "Notification")
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            SceneLoader.LoadInstantly("Notification");
        }
    }

    public void GotoVideoConnect()
    {
        if (SceneLoader.CurrentScene != "VideoConnect")
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Debug.Log("VideoConnect");
            SceneLoader.LoadInstantly("VideoConnect");
        }
    }

    public void GotoFaceDanceScene()
    {
        if (SceneLoader.CurrentScene != "FaceDance")
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Debug.Log("FaceDance");
            SceneLoader.LoadInstantly("FaceDance");
        }
    }


    public void GotoFaceDrawScene()
    {
        if (SceneLoader.CurrentScene != "FaceDraw")
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Debug.Log("FaceDraw");
            SceneLoader.LoadInstantly("FaceDraw");
        }
    }

    public void GotoNoseDanceScene()
    {
        if (SceneLoader.CurrentScene != "NoseDance")
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Debug.Log("NoseDance");
            SceneLoader.LoadInstantly("NoseDance");
        }
    }

    #endregion

    #region Login Account

    public void Login()
    {
        Debug.Log("Login");
        // Depends on the stored login type; anything other than Facebook, including None, falls
        // back to device-ID login.
        if (Model.Instance.LoginType == LoginType.FacebookLogin)
        {
            LoginWithFB();
        }
        else
        {
            LoginWithDeviceID();
        }
    }

    public void LoginWithDeviceID()
    {
        Debug.Log("LoginWithDeviceID");
        GameSparkController.Instance.LoginWithDeviceID(OnLoginWithDeviceIDSuccesfulHandler,
            OnLoginFailed);
    }

    public void LoginWithFB()
    {
        Debug.Log("LoginWithFB");

        GameSparkController.Instance.LoginWithFacebookID(OnLoginWithFacebookIDSuccesfulHandler,
            OnLoginFailed);
    }

    void OnLoginWithFacebookIDSuccesfulHandler(bool isNeedUpdateInfo)
    {
        // Must be set before ProcessAfterLogin, because GotoHomeScene reads it.
        _loginFacebook = true;
        ProcessAfterLogin(isNeedUpdateInfo, true);
    }

    void OnLoginWithDeviceIDSuccesfulHandler(bool isNeedUpdateInfo)
    {
        _loginFacebook = false;
        ProcessAfterLogin(isNeedUpdateInfo, false);
    }

    public void Logout()
    {
        if (Model.Instance.LoginType == LoginType.FacebookLogin)
        {
            // Only a Facebook session needs the SDK logout; a device login just clears local
            // state.
            FB.LogOut();
        }

        Model.Instance.SetLogout();
        ResetAllManager();
        GotoLoginScene();
    }

    void ProcessAfterLogin(bool isNeedUpdateInfo, bool facebookLogin)
    {
        // The scene is chosen first, and LoadDataForApp then runs in either case.
        if (isNeedUpdateInfo)
        {
            GotoUpdateInfoScene();
        }
        else
        {
            GotoHomeScene();
        }
        LoadDataForApp();
    }

    public void StartApp()
    {
        // A stored login type means an earlier session, so login is attempted without first
        // showing the Login scene.
        if (Model.Instance.LoginType != LoginType.None)
        {
            Login();
        }
        else
        {
            GotoLoginScene();
        }
    }

    void LoadDataForApp()
    {
        foreach (BaseMananger mananger in _manangers)
        {
            mananger.InitData();
        }

        // Set only after InitData has been called on every manager.
        _initService = true;
    }

    void ResetAllManager()
    {
        foreach (BaseMananger mananger in _manangers)
        {
            mananger.ResetData();
        }
        _initService = false;
    }

    #endregion


    #region ServerException

    /// <summary>
    /// Uses Unity rich-text tags for colour and size; the message has no callback.
    /// </summary>
    public void ShowPopupErrorAge()
    {
        "<color=#FF0000>Warning !!!</color>".Message("<size=40>This dating app only for user above 18+. Please make sure your are not under 18 year old or <color=#FF0000>remove this app</color>.</size>", null, 0f);
    }

    void OnLoginFailed()
    {
        // Clearing the stored login stops StartApp from repeating the same failed login on the
        // next launch; the Login scene opens from the message's callback.
        Model.Instance.SetLogout();
        Debug.LogError("Login Error");
        "Login error!".Message("Login to server error!", () => { GotoLoginScene(); });
    }

    #endregion

    public void LikeUser(string id, Action<bool> callBack = null)
    {
        // Passes straight through to the quick-match manager, which receives the callback
        // unchanged.
        VideoQuickMatchManager.Instance.LikeUser(id, callBack);
    }
}
