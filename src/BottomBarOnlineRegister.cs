/*
 * Drives a three-tab bottom bar (Single, Quick, Mul) that splits its own width into equal thirds,
 * marks the active tab and either swaps panels inside the online scene or loads another scene.
 * Each click handler takes the static quickClick lock, runs a HandleSwitch method and then starts
 * HandleQuickClick, which clears the lock after a delay. Whether OnlineManager.Instance exists
 * decides the path: if it exists, Quick and Mul reroute panels in place; if not, they restyle the
 * tabs, play the Shurikens transition and load "OnlineRegister". Because the lock is static, it
 * outlives a scene load, and Start on the new bar resumes the unlock.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BottomBarOnlineRegister : MonoBehaviour
{
    public Button BtnSingle;
    public Button BtnOnlineRegister;
    public Button BtnQuick;

    /// <summary>
    /// Both arrays are indexed by tab as the Switch methods use them: 0 Single, 1 Mul, 2 Quick, so
    /// each needs at least three sprites.
    /// </summary>
    public Sprite[] ListSpriteEnable;
    public Sprite[] ListSpriteDisable;

    public Image ImgIconSingle;
    public Image ImgIconQuick;
    public Image ImgIconMul;

    /// <summary>
    /// Overlays tinted over each tab: alpha 0 (COLOR_ENABLE) hides the overlay on the active tab,
    /// and alpha 110 of 255 (COLOR_DISSABLE) dims the inactive ones by about 43%.
    /// </summary>
    public Image ImgBlackIconSingle;
    public Image ImgBlackIconQuick;
    public Image ImgBlackIconMul;
    private Color32 COLOR_ENABLE = new Color32(0, 0, 0, 0);
    private Color32 COLOR_DISSABLE = new Color32(0, 0, 0, 110);

    /// <summary>
    /// One third of the bar's width, set in Start and used as both the offset and the width of each
    /// button.
    /// </summary>
    private float tempWidth;

    [SerializeField]
    private StatusScene statusScene;
    public StatusScene StatusScene { get { return statusScene; } set { statusScene = value; } }

    /// <summary>
    /// Static, so one lock is shared by every instance and kept across scene loads; set by the
    /// click handlers and cleared only by HandleQuickClick.
    /// </summary>
    public static bool quickClick;

    /// <summary>
    /// Seconds that HandleQuickClick waits before releasing the lock; the online tab waits longest.
    /// </summary>
    private float onlineTabDelay = 5f;

    private float singleTabDelay = 3f;

    private float quickTabDelay = 3f;

    private void Start()
    {
        // Example: a bar 1080 wide gives 360, so Single sits at -360, Quick at 0 and Mul at +360
        // from the anchor, each 360 wide. The order on screen is Single, Quick, Mul.
        tempWidth = gameObject.GetComponent<RectTransform>().rect.size.x / 3f;

        BtnSingle.image.rectTransform.anchoredPosition = new Vector3(-tempWidth, 0, 0);
        BtnQuick.image.rectTransform.anchoredPosition = new Vector3(0, 0, 0);
        BtnOnlineRegister.image.rectTransform.anchoredPosition = new Vector3(tempWidth, 0, 0);

        BtnSingle.image.rectTransform.sizeDelta = new Vector2(tempWidth, BtnSingle.image.rectTransform.sizeDelta.y);
        BtnQuick.image.rectTransform.sizeDelta = new Vector2(tempWidth, BtnQuick.image.rectTransform.sizeDelta.y);
        BtnOnlineRegister.image.rectTransform.sizeDelta = new Vector2(tempWidth, BtnOnlineRegister.image.rectTransform.sizeDelta.y);

        // A click that loaded this scene leaves quickClick true, so the new instance restarts the
        // unlock, always with quickTabDelay whatever tab was clicked.
        if (quickClick)
        {
            StartCoroutine(HandleQuickClick(quickTabDelay));
        }
    }

    /// <summary>
    /// Stores the status and then dispatches; each Switch method stores the same value again, and
    /// any other enum value is stored with no restyle.
    /// </summary>
    public void SwitchScene(StatusScene status)
    {
        StatusScene = status;

        switch (statusScene)
        {
            case StatusScene.Single:
                SwitchSingle();
                break;
            case StatusScene.Mul:
                SwitchOnline();
                break;
            case StatusScene.Quick:
                SwitchQuick();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ContextMenu lets the tab states be tried from the Inspector.
    /// </summary>
    [ContextMenu("SwitchOnline")]
    public void SwitchOnline()
    {
        // The camera check runs first so a permission prompt can appear as the online tab shows;
        // its bool result is not used here.
        hasCameraPermission();

        BtnSingle.interactable = true;
        ImgBlackIconSingle.color = COLOR_DISSABLE;
        ImgIconSingle.sprite = ListSpriteDisable[0];
        ImgIconSingle.SetNativeSize();

        BtnQuick.interactable = true;
        ImgBlackIconQuick.color = COLOR_DISSABLE;
        ImgIconQuick.sprite = ListSpriteDisable[2];
        ImgIconQuick.SetNativeSize();

        // The active tab is made non-interactable so it can't be clicked again; the other Switch
        // methods do the same for their own tab.
        BtnOnlineRegister.interactable = false;
        ImgBlackIconMul.color = COLOR_ENABLE;
        ImgIconMul.sprite = ListSpriteEnable[1];
        ImgIconMul.SetNativeSize();

        StatusScene = StatusScene.Mul;
        // PreviousScene records the tab: Mul maps to ONLINE_REGISTER, Single to MENU and Quick to
        // QUICK.
        GameManager.PreviousScene = PreviousScene.ONLINE_REGISTER;
    }

    [ContextMenu("SwitchSingle")]
    public void SwitchSingle()
    {
        BtnSingle.interactable = false;
        ImgBlackIconSingle.color = COLOR_ENABLE;
        ImgIconSingle.sprite = ListSpriteEnable[0];
        ImgIconSingle.SetNativeSize();

        BtnQuick.interactable = true;
        ImgBlackIconQuick.color = COLOR_DISSABLE;
        ImgIconQuick.sprite = ListSpriteDisable[2];
        ImgIconQuick.SetNativeSize();

        BtnOnlineRegister.interactable = true;
        ImgBlackIconMul.color = COLOR_DISSABLE;
        ImgIconMul.sprite = ListSpriteDisable[1];
        ImgIconMul.SetNativeSize();

        StatusScene = StatusScene.Single;
        GameManager.PreviousScene = PreviousScene.MENU;
    }

    [ContextMenu("SwitchQuick")]
    public void SwitchQuick()
    {
        BtnSingle.interactable = true;
        ImgBlackIconSingle.color = COLOR_DISSABLE;
        ImgIconSingle.sprite = ListSpriteDisable[0];
        ImgIconSingle.SetNativeSize();

        BtnQuick.interactable = false;
        ImgBlackIconQuick.color = COLOR_ENABLE;
        ImgIconQuick.sprite = ListSpriteEnable[2];
        ImgIconQuick.SetNativeSize();

        BtnOnlineRegister.interactable = true;
        ImgBlackIconMul.color = COLOR_DISSABLE;
        ImgIconMul.sprite = ListSpriteDisable[1];
        ImgIconMul.SetNativeSize();

        StatusScene = StatusScene.Quick;
        GameManager.PreviousScene = PreviousScene.QUICK;
    }

    /// <summary>
    /// All three click handlers share one pattern: return while the lock is held, take it, switch,
    /// disable the other buttons, then schedule the unlock.
    /// </summary>
    public void BtnSingle_Click()
    {
        if (quickClick)
        {
            return;
        }
        quickClick = true;
        HandleSwitchSingle();

        // SwitchSingle has already disabled BtnSingle, so all three buttons are locked until
        // HandleQuickClick runs after singleTabDelay.
        BtnOnlineRegister.interactable = false;
        BtnQuick.interactable = false;

        StartCoroutine(HandleQuickClick(singleTabDelay));
    }

    public void BtnOnlineRegister_Click()
    {
        if (quickClick)
        {
            return;
        }
        quickClick = true;
        HandleSwitchOnline();

        // SwitchOnline leaves BtnSingle interactable, but a click on it returns early while
        // quickClick is true.
        BtnQuick.interactable = false;
        BtnOnlineRegister.interactable = false;

        StartCoroutine(HandleQuickClick(onlineTabDelay));
    }

    public void BtnQuick_Click()
    {
        if (quickClick)
        {
            return;
        }
        quickClick = true;
        HandleSwitchQuick();

        BtnOnlineRegister.interactable = false;
        BtnQuick.interactable = false;

        StartCoroutine(HandleQuickClick(quickTabDelay));
    }

    /// <summary>
    /// Re-enables only Quick and Mul, leaving whichever of them is active non-interactable. Single's
    /// state stays whatever the last Switch method set, so the active Single tab stays non-interactable.
    /// </summary>
    IEnumerator HandleQuickClick(float time)
    {
        yield return new WaitForSeconds(time);
        quickClick = false;
        BtnQuick.interactable = statusScene != StatusScene.Quick;
        BtnOnlineRegister.interactable = statusScene != StatusScene.Mul;
    }

    /// <summary>
    /// Inside the online scene, this reroutes panels and restyles in place. Without OnlineManager
    /// it plays the transition and loads "OnlineRegister".
    /// </summary>
    public void HandleSwitchQuick()
    {
        if (OnlineManager.Instance != null)
        {

            // Three cases: an Avatar status shows the login panel and hides the top bar;
            // acceptShare 1 opens quick play and closes select-sex, login and challenge; anything
            // else shows select-sex and hides the top bar.
            if(OnlineManager.Instance.StatusAvatar == StatusAvatar.Avatar)
            {
                OnlineManager.Instance.IsLoginComplete = false;
                OnlineManager.Instance.ResetTweenDelayCallSendRequest();
                if (!OnlineManager.Instance.PanelLogin.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.PanelLogin.TurnOnPanel();

                }
                if (OnlineManager.Instance.TopBarManager.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.TopBarManager.TurnOffPanel();
                }
            }
            else if (GameSparksLoginManager.Instance.userinfo.acceptShare == 1)
            {
                OnlineManager.Instance.PanelQuickPlay.TurnOnPanel();
                if (OnlineManager.Instance.PanelSelectSex.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.PanelSelectSex.TurnOffPanel();
                }
                if (OnlineManager.Instance.PanelLogin.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.PanelLogin.TurnOffPanel();
                }
                if (OnlineManager.Instance.PanelChallenge.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.PanelChallenge.TurnOffPanel();
                }
            }
            else
            {
                if (!OnlineManager.Instance.PanelSelectSex.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.PanelSelectSex.TurnOnPanel();
                }
                if (OnlineManager.Instance.TopBarManager.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.TopBarManager.TurnOffPanel();
                }
            }

            // These steps run in every in-scene case. The finding panel is stopped, and its canvas
            // sortingOrder goes to -1 in the stop callback, which drops it behind other canvases.
            OnlineManager.Instance.ResetTweenDelayCallSendRequest();
            OnlineManager.Instance.PanelFinding.StopFinding(() => { OnlineManager.Instance.PanelFinding.GetComponent<Canvas>().sortingOrder = -1; });

            SwitchScene(StatusScene.Quick);
            BlackPanel.StopAndFade(OnlineManagerVariable.TIME_FADE_TURN_OFF);
            OnlineManager.Instance.IsGetResultFromServerSuccess = false;
            OnlineManager.Instance.listItemInfoUser.KillTweenLoadAvatar();
            // The callback ends as an empty lambda, not null, so a late server result calls
            // nothing and needs no null check.
            MatchMakingPlayer.Instance.OnActionHandleGetResultFromeServer = null;
            MatchMakingPlayer.Instance.OnActionHandleGetResultFromeServer = (bool a) => { };
            SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect();

        }
        else
        {
            // Tabs are restyled before the transition, so the bar shows Quick as active while the
            // scene loads.
            Sounds.PlaySound(SoundAudio.ButtonClicked);
            SingletonMono<SongManager>.Instance.Stop(false);
            SwitchQuick();
            Sounds.PlaySound(SoundAudio.ChangeScene);
            SingletonMono<Shurikens>.Instance.Active(default(ShurikenType), () =>
            {
                GameManager.CurrentScene = GameScene.ONLINE_REGISTER;

                // Clicks are counted only when the saved userID matches the logged-in user.
                // Example: a stored 0 becomes 1 and logs PVP_First_Click; a stored 1 becomes 2 and
                // logs PVP_Return_Click with return_time 2. A negative count takes neither branch.
                if (PlayerPrefs.GetString("userID") == GameSparksLoginManager.Instance.userinfo.userID)
                {
                    var _count = PlayerPrefs.GetInt("multiBTNclick");
                    if (_count == 0)
                    {
                        PlayerPrefs.SetInt("multiBTNclick", 1);
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("PVP_First_Click");
                    }
                    else if (_count > 0)
                    {
                        _count++;
                        PlayerPrefs.SetInt("multiBTNclick", _count);
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("PVP_Return_Click", "return_time", _count);
                    }
                }
                // LoadSceneMode.Single replaces all loaded scenes, including this bar, whose next
                // instance meets quickClick in Start.
                AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("OnlineRegister", LoadSceneMode.Single);
            });

        }
    }
    /// <summary>
    /// Used when the player can go straight to matchmaking: it closes the four panels that could
    /// overlap, then starts the search.
    /// </summary>
    public void SwitchOnlineWithHaveAccount()
    {
        if (OnlineManager.Instance.PanelSelectSex.gameObject.activeInHierarchy)
        {
            OnlineManager.Instance.PanelSelectSex.TurnOffPanel();
        }
        if (OnlineManager.Instance.PanelLogin.gameObject.activeInHierarchy)
        {
            OnlineManager.Instance.PanelLogin.TurnOffPanel();
        }
        if (OnlineManager.Instance.PanelChallenge.gameObject.activeInHierarchy)
        {
            OnlineManager.Instance.PanelChallenge.TurnOffPanel();
        }
        if (OnlineManager.Instance.PanelQuickPlay.gameObject.activeInHierarchy)
        {
            OnlineManager.Instance.PanelQuickPlay.TurnOffPanel();
        }

        // The result handler must be set before SendRequest so that a reply is routed to
        // OnlineManager.HandleGetResultFromeServer.
        MatchMakingPlayer.Instance.OnActionHandleGetResultFromeServer = (bool isResult) =>
        {
            OnlineManager.Instance.HandleGetResultFromeServer(isResult);
        };

        // The finding panel shows two localized search messages while the request is pending.
        OnlineManager.Instance.PanelFinding.ActiveFinding(SGLocalizationManager.GetString("SEARCH_FINDING1"), SGLocalizationManager.GetString("SEARCH_FINDING2"));

        OnlineManager.Instance.SendRequest();
    }
    /// <summary>
    /// An Avatar status forces a fresh login. Otherwise the player counts as logged in, and
    /// acceptShare 1 goes straight to matchmaking while any other value asks for gender first.
    /// </summary>
    public void SwitchOnlineWithNotHaveAccount()
    {
        if (OnlineManager.Instance.StatusAvatar == StatusAvatar.Avatar)
        {
            OnlineManager.Instance.IsLoginComplete = false;
            OnlineManager.Instance.ResetTweenDelayCallSendRequest();
            if (!OnlineManager.Instance.PanelLogin.gameObject.activeInHierarchy)
            {
                OnlineManager.Instance.PanelLogin.TurnOnPanel();

            }
            if (OnlineManager.Instance.TopBarManager.gameObject.activeInHierarchy)
            {
                OnlineManager.Instance.TopBarManager.TurnOffPanel();
            }
        }
        else
        {
            // The gender scroll is unlocked and the gender challenge button hidden before either
            // branch below runs.
            OnlineManager.Instance.isLockScrollInGender = false;
            OnlineManager.Instance.PanelChallenge.BtnChallengeGender.gameObject.SetActive(false);

            OnlineManager.Instance.IsLoginComplete = true;
            if (GameSparksLoginManager.Instance.userinfo.acceptShare == 1)
            {
                SwitchOnlineWithHaveAccount();
            }
            else
            {
                if (!OnlineManager.Instance.PanelSelectSex.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.PanelSelectSex.TurnOnPanel();
                }
                if (OnlineManager.Instance.TopBarManager.gameObject.activeInHierarchy)
                {
                    OnlineManager.Instance.TopBarManager.TurnOffPanel();
                }
            }
        }
    }

    /// <summary>
    /// In-scene, panel routing runs before SwitchScene(Mul), which restyles the tabs and runs the
    /// camera permission check.
    /// </summary>
    public void HandleSwitchOnline()
    {
        if (OnlineManager.Instance != null)
        {
            SwitchOnlineWithNotHaveAccount();
            SwitchScene(StatusScene.Mul);
        }
        else
        {
            Sounds.PlaySound(SoundAudio.ButtonClicked);
            SingletonMono<SongManager>.Instance.Stop(false);
            SwitchOnline();
            Sounds.PlaySound(SoundAudio.ChangeScene);
            SingletonMono<Shurikens>.Instance.Active(default(ShurikenType), () =>
            {
                GameManager.CurrentScene = GameScene.ONLINE_REGISTER;

                if (PlayerPrefs.GetString("userID") == GameSparksLoginManager.Instance.userinfo.userID)
                {
                    var _count = PlayerPrefs.GetInt("multiBTNclick");
                    if (_count == 0)
                    {
                        PlayerPrefs.SetInt("multiBTNclick", 1);
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("PVP_First_Click");
                    }
                    else if (_count > 0)
                    {
                        _count++;
                        PlayerPrefs.SetInt("multiBTNclick", _count);
                        Firebase.Analytics.FirebaseAnalytics.LogEvent("PVP_Return_Click", "return_time", _count);
                    }
                }
                AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("OnlineRegister", LoadSceneMode.Single);
            });
        }
    }

    /// <summary>
    /// Unlike the other two tabs, this one does not check OnlineManager: it always plays the
    /// transition and loads "Menu".
    /// </summary>
    public void HandleSwitchSingle()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        SingletonMono<SongManager>.Instance.Stop(false);
        SwitchSingle();
        Sounds.PlaySound(SoundAudio.ChangeScene);
        SingletonMono<Shurikens>.Instance.Active(default(ShurikenType), () =>
        {
            GameManager.CurrentScene = GameScene.MENU;
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Menu", LoadSceneMode.Single);
        });
    }

    #region permission

    /// <summary>
    /// Returns true at once if the camera is granted. Otherwise it shows one of two popups and
    /// returns false before the user answers, so the result never reflects that answer.
    /// </summary>
    public bool hasCameraPermission()
    {
        bool isGranted = PermissionsManager.IsPermissionGranted(AN_Permission.CAMERA);

        //check if req is granted
        if (!isGranted)
        {
            // This saved count holds the 1 or 2 that OnCameraGrantedAndPlay writes after a denial;
            // CheckDisableRequest uses it to decide whether asking again is still allowed.
            int count = DataManager.GetInt(SaveTag.SHOW_REQUEST_CAMERA);
            bool isRequestDisabled = PermissionsManager.CheckDisableRequest(count, AN_Permission.CAMERA);
            if (!isRequestDisabled)
            {
                SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("P_CAM_PERMISSION"), SGLocalizationManager.GetString("POPUP_CONFIRM_6"), false, () =>
                {
                    SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, () =>
                    {
                        // Removing before adding keeps exactly one subscription even if the prompt
                        // is confirmed several times.
                        PermissionsManager.Instance.OnCameraPermissionGranted -= OnCameraGrantedAndPlay;
                        PermissionsManager.Instance.OnCameraPermissionGranted += OnCameraGrantedAndPlay;
                        PermissionsManager.Instance.RequestPermissions(AN_Permission.CAMERA);
                    });
                });
            }
            else
            {
                // When requests are disabled, the only path offered is to open the app's system
                // settings.
                SingletonMono<PopupConfirmPanel>.Instance.ActiveModel(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_3"), () =>
                {
                    SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, () =>
                    {
                        PermissionsManager.OpenAppSetting();
                    });
                });
            }
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// On a grant nothing is saved. On a denial it saves 1 if ShouldShowRequestPermission is still
    /// true and 2 if not, for the next hasCameraPermission check.
    /// </summary>
    private void OnCameraGrantedAndPlay(bool isGranted)
    {
        if (isGranted)
        {
            return;
        }
        else
        {
            if (PermissionsManager.ShouldShowRequestPermission(AN_Permission.CAMERA))
            {
                DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 1);
            }
            else
            {
                DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 2);
            }
        }
    }

    #endregion //permission
}
