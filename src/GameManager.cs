using System;
using System.Collections;
using System.Collections.Generic;
using Models.Shop;
using UnityEngine;
using UnityEngine.SceneManagement;
using FaceDance.Lobby;
using System.IO;
using Firebase.RemoteConfig;
using FaceDance.General;
using FaceDance.Global;
using FaceDance.Visage;
using DG.Tweening;
#if FB_LOGIN
using Facebook.Unity;
#endif
using UnityEngine.Networking;
using Newtonsoft.Json;

public class GameManager : SingletonMono<GameManager>
{
    public static Action OnBackButtonPressed;
    public static bool hasOtherPopupShown = false;

    [HideInInspector]
    public List<SongProperty> ListSongOnline = new List<SongProperty>();
    [HideInInspector]
    public List<SongProperty> ListCurrentSong = new List<SongProperty>();
    [HideInInspector]
    public JsonDataFromServer jsonDataFromServer = new JsonDataFromServer();
    [HideInInspector]
    public List<CurrentQuest> list_current_quest = new List<CurrentQuest>();
    [HideInInspector]
    public CurrentMode CurrentMode = CurrentMode.Classic;
    [HideInInspector]
    public RuleShowAds RuleShowAds = new RuleShowAds();
    /// <summary>
    /// Avatars already fetched, by player id.
    /// </summary>
    public Dictionary<string, Sprite> DictionarySpriteAvatarCache = new Dictionary<string, Sprite>();

    /// <summary>
    /// Notes the tutorial gives the player.
    /// </summary>
    public static int Notes;

    private bool _isFirstLaunch;
    private bool _isCheckFirstLaunch;

    [HideInInspector]
    public static bool isTutorial = false;

    protected int totalChallenge;

    private WaitForSeconds delayCooldown = new WaitForSeconds(1f);
    private Dictionary<int, bool> unlockFilterModels = new Dictionary<int, bool>();

    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (hasOtherPopupShown)
            {
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name != "VisagePlay")
                {
                    if (SingletonMono<TopChartMusicPanel>.Instance != null && SingletonMono<TopChartMusicPanel>.Instance.panel.activeInHierarchy)
                    {
                        if (SingletonMono<TopChartMusicPanel>.Instance.chargeCoinPanel.GetComponent<ChargeCoinPanel>().gameObject.activeInHierarchy)
                        {
                            SingletonMono<TopChartMusicPanel>.Instance.chargeCoinPanel.GetComponent<ChargeCoinPanel>().OnClose();
                        }
                        else
                        {
                            if (SingletonMono<PopupConfirmPanel>.Instance.board.activeInHierarchy)
                            {
                                SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, () => hasOtherPopupShown = true);
                            }
                            else
                            {
                                SingletonMono<TopChartMusicPanel>.Instance.onExit();
                            }
                        }
                    }
                    else
                    {
                        OnBackButtonPressed();
                    }
                }
            }
            else
            {
                Scene scene = SceneManager.GetActiveScene();
                if (scene.name == "Score")
                {
                    SingletonMono<GameOverManager>.Instance.onHome();
                    return;
                }

                if (SceneManager.GetActiveScene().name == "Menu" && !BlackPanel._instance.layer_camera1.gameObject.activeInHierarchy && !TutorialSceneController.isVisible)
                {
                    if (DoubleCLickESC())
                    {
                        BackPressed();
                        ResetTweenESC();
                    }
                           
                }
            }
        }
    }
    int numberPressESC = 0;
    Tween TweenKillESC;
    private bool DoubleCLickESC()
    {
        numberPressESC++;
        TweenKillESC = DOVirtual.DelayedCall(0.25f, () => ResetTweenESC());
        return numberPressESC >= 2;
    }

    void ResetTweenESC()
    {
        numberPressESC = 0;
        if (TweenKillESC != null)
        {
            TweenKillESC.Kill();
            TweenKillESC = null;
        }
    }

    public bool isFirstLaunch
    {
        get
        {
            if (!_isCheckFirstLaunch)
            {
                if (PlayerPrefs.GetInt(SaveTag.IS_FIRST_LAUNCH, 1) == 1)
                {
                    PlayerPrefs.SetInt(SaveTag.IS_FIRST_LAUNCH, 0);
                    _isFirstLaunch = true;
                }
                else
                {
                    _isFirstLaunch = false;
                }
                _isCheckFirstLaunch = true;
            }
            return _isFirstLaunch;
        }
    }

    public bool isDissableArlert
    {
        get
        {
            if (CurrentScene == GameScene.ONLINE_REGISTER && OnlineManager.Instance != null)
            {
                return true;
            }
            return false;
        }
    }

    public int TotalChallenge
    {
        set
        {
            totalChallenge = value;
            SingletonPersistent<GameSparksLoginManager>.Instance.SetTotalChallenge(totalChallenge);
        }
        get { return totalChallenge; }
    }

    public static GameScene CurrentScene;
    public static GameType CurrentGameType;
    public static PreviousScene PreviousScene;
    public static SongProperty CurrentSong;
    public static AudioClip CurrentClip;
    public Sprite ArtworkRandom;
    public static bool isTopMusicClip = false;
    public static Color CurrentComponentColor;

    public static AudioClip CurrentClip2;
    public static bool isSongDurationOver2Mins = false;
    public static float secondLeft;
    public static bool isBackFromGameOver;
    public static int MaxNumberSong;
    public static int CurrentMusicSelect;
    public static int CountSongYour;

    private bool _hasInit;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.targetFrameRate = 30;

        GameValue.isVibrateOn = DataManager.GetBool(SaveTag.Vibrate, true);
        GameValue.isSoundOn = DataManager.GetBool(SaveTag.Sound, true);
        unlockFilterModels.Clear();
        string str = DataManager.GetString(SaveTag.UnlockFilterModels);
        if (!string.IsNullOrEmpty(str))
        {
            string[] items = str.Split(';');
            foreach (string s in items)
            {
                int id = 0;
                if (int.TryParse(s, out id))
                {
                    unlockFilterModels[id] = true;
                }
            }
        }
        // The quests' progress, as ItemQuest saves it.
        string quests = PlayerPrefs.GetString(KEY_DATA_LIST_CURRENT_QUEST, string.Empty);
        if (!string.IsNullOrEmpty(quests))
        {
            list_current_quest = JsonConvert.DeserializeObject<List<CurrentQuest>>(quests) ?? new List<CurrentQuest>();
        }
        DontDestroyOnLoad(gameObject);
    }

    private const string KEY_DATA_LIST_CURRENT_QUEST = "KEY_DATA_LIST_CURRENT_QUEST";



    private void Start()
    {
        _hasInit = true;
        HandleCountDownTimeWaiting();
    }

    private Tween TweenCountDown;
    public List<PlayerInfo> ListPlayerInfoCache = new List<PlayerInfo>();
    private float TIME_REAL_SECOND = 1f;

    public void KillTweenCountDown()
    {
        if (TweenCountDown != null)
        {
            TweenCountDown.Kill();
            TweenCountDown = null;
        }
    }

    public void AddListPlayerInfoCache(PlayerInfo playerInfo)
    {
        PlayerInfo info = new PlayerInfo();
        info.OnActionCountDownComplete += RemoveListPlayerInfoCache;
        info.id = playerInfo.id;
        info.TimeCountDown = playerInfo.TimeCountDown;
        info.StatusChallengeUser = playerInfo.StatusChallengeUser;
        ListPlayerInfoCache.Add(info);
    }

    public void RemoveListPlayerInfoCache(PlayerInfo playerInfo)
    {
        if (playerInfo.StatusChallengeUser == StatusChallenge.Waiting)
        {
            if (TotalChallenge > 0)
            {
                playerInfo.AddTimeCountDown(StatusChallenge.Retry);
            }
            else
            {
                playerInfo.SwitchStatusChallenge(StatusChallenge.NotEnoughChallenge);
                playerInfo.OnActionCountDownComplete -= RemoveListPlayerInfoCache;
                playerInfo.OnActionCountDownComplete = (info) => { };
            }
        }
        else if (playerInfo.StatusChallengeUser == StatusChallenge.Retry)
        {
            if (TotalChallenge > 0)
            {
                playerInfo.SwitchStatusChallenge(StatusChallenge.ReChallengeMe);
            }
            else
            {
                playerInfo.SwitchStatusChallenge(StatusChallenge.NotEnoughChallenge);
            }
            playerInfo.OnActionCountDownComplete -= RemoveListPlayerInfoCache;
            playerInfo.OnActionCountDownComplete = (info) => { };
        }
    }

    public void HandleCountDownTimeWaiting()
    {
        KillTweenCountDown();
        ListPlayerInfoCache.Clear();
        SimulateUpdate(TIME_REAL_SECOND, () =>
        {
            for (int i = 0; i < ListPlayerInfoCache.Count; i++)
            {
                ListPlayerInfoCache[i].DecreaseTimeCountDown();
            }
            if (CurrentScene == GameScene.ONLINE_REGISTER)
            {
                for (int i = 0; i < MatchMakingPlayer.Instance.listPlayerInfo.Count; i++)
                {
                    MatchMakingPlayer.Instance.listPlayerInfo[i].DecreaseTimeCountDown();
                }
                if (OnlineManager.Instance.PanelQuickPlay.gameObject.activeInHierarchy && OnlineManager.Instance.PanelQuickPlay.isFindQuick)
                {
                    OnlineManager.Instance.PanelQuickPlay.SecondTimeOut--;
                    OnlineManager.Instance.PanelQuickPlay.TextTimeOut.text = SGLocalizationManager.GetString("MATCHING_PLAYERS") + " (" + OnlineManager.Instance.PanelQuickPlay.SecondTimeOut.ToString() + "s)";
                    if (OnlineManager.Instance.PanelQuickPlay.SecondTimeOut <= 0)
                    {
                        OnlineManager.Instance.PanelQuickPlay.SecondTimeOut = 60;
                    }
                }
                if (OnlineManager.Instance.PanelChallenge.CurrentPlayerInfo != null)
                {
                    if (OnlineManager.Instance.PanelChallenge.CurrentPlayerInfo.StatusChallengeUser == StatusChallenge.Waiting)
                    {
                        OnlineManager.Instance.PanelChallenge.ImgCircleFilledWaiting.fillAmount = 1f - OnlineManager.Instance.PanelChallenge.CurrentPlayerInfo.TimeCountDown / PlayerInfo.CHALLENGE_TIME;
                    }
                    else if (OnlineManager.Instance.PanelChallenge.CurrentPlayerInfo.StatusChallengeUser == StatusChallenge.Retry)
                    {
                        OnlineManager.Instance.PanelChallenge.ImgCircleFilledRetry.fillAmount = 1f - OnlineManager.Instance.PanelChallenge.CurrentPlayerInfo.TimeCountDown / PlayerInfo.CHALLENGE_TIME;
                    }
                }
            }
        });
    }

    public Tween SimulateUpdate(float timePeriod, Action action = null)
    {
        if (action == null)
        {
            return null;
        }
        TweenCountDown = DOVirtual.DelayedCall(timePeriod, () => action(), true).SetLoops(-1);
        return TweenCountDown;
    }

    public bool IsUnlockModel(int id)
    {
        if (DataManager.GetBool(SaveTag.UNLOCK_ALL))
        {
            return true;
        }
        return unlockFilterModels.ContainsKey(id);
    }

    public void AddUnlockModel(int id)
    {
        if (!unlockFilterModels.ContainsKey(id))
        {
            unlockFilterModels[id] = true;
            string str = string.Empty;
            foreach (KeyValuePair<int, bool> item in unlockFilterModels)
            {
                str += item.Key + ";";
            }
            DataManager.SetString(SaveTag.UnlockFilterModels, str);
            if (id > 100)
            {
                SingletonMono<VisageFilterController>.Instance.Load(SGConfigManager.configFilterPremium.GetItemById(id), true);
            }
            DataManager.SetInt(SaveTag.FilterId, id);
        }
    }

    public int GetUnlockModelCount()
    {
        return unlockFilterModels.Count;
    }

    public void Solo()
    {
        SingletonMono<PopupConfirmPanel>.Instance.Stop();
        GameValue.Reset();
        CurrentScene = GameScene.PLAY_SOLO;
        SingletonMono<FaceDanceManager>.Instance.Active();
    }

    public void Menu()
    {
        SingletonMono<PopupConfirmPanel>.Instance.Stop();
        SingletonMono<ShopNotePanel>.Instance.Stop();

        if (DataManager.GetBool(SaveTag.isBuyRemoveAds))
        {
            SingletonMono<RemoveAdsButton>.Instance.Disable();
        }
        CurrentScene = GameScene.MENU;
        SingletonMono<MenuManager>.Instance.Active();
    }

    public void GameOver()
    {
        SingletonMono<PopupConfirmPanel>.Instance.Stop();
        SingletonMono<RatePanel>.Instance.Stop();
        CurrentScene = GameScene.GAME_OVER_SOLO;
        SingletonMono<GameOverManager>.Instance.Active();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            if (FaceDanceManager.isMultiplayer)
            {
                if (!SingletonMono<FaceDanceManager>.IsNull())
                {
                    LeanTween.pauseAll();
                    SingletonMono<FaceDanceManager>.Instance.StartTimeoutAppInBG();
                }
            }
        }
        else
        {
            if (FaceDanceManager.isMultiplayer)
            {
                if (!SingletonMono<FaceDanceManager>.IsNull())
                {
                    LeanTween.resumeAll();
                    if (SingletonMono<FaceDanceManager>.Instance.StopTimeoutAppInBG())
                    {
                        SingletonPersistent<GameSparkController>.Instance.SelfDisconnect();
                    }
                }
            }
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            if (!SingletonMono<SongManager>.IsNull())
            {
                if (!FaceDanceManager.isMultiplayer)
                {
                    SingletonMono<SongManager>.Instance.Resume();
                }
            }
        }
        else
        {
            if (!SingletonMono<SongManager>.IsNull())
            {
                if (!FaceDanceManager.isMultiplayer)
                {
                    SingletonMono<SongManager>.Instance.Pause();
                }
            }
        }
    }

    private void OnApplicationQuit()
    {
        if (!_hasInit)
        {
            return;
        }
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("newUser")))
        {
            PlayerPrefs.SetString("newUser", "newUser");
        }

        DataManager.SetString("TimeLast", DateTime.Now.ToString());

        if (DataManager.GetInt("isSaveVideo", 0) == 1)
        {
            SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.score_share_video_then_quit);
        }

        if (SingletonMono<LoginFacebookScreen>.Instance != null && SingletonMono<LoginFacebookScreen>.Instance.gameObject.activeSelf == true)
        {
            if (SingletonMono<LoginFacebookScreen>.Instance.CountPushLoginBtn >= 0)
            {
                //Có click login btn. Nhưng vẫn chưa login đc
                SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.facebook_login_cannot_login_then_out);
            }
            else
            {
                //Ko muốn login game
                SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.facebook_login_dont_wanna_login);
            }
        }

        if (SingletonMono<SongManager>.Instance != null)
        {
            if (SceneManager.GetActiveScene().name == "VisagePlay")//Check Game play
            {
                if (CurrentClip != null)
                {
                    float timeProccess = SingletonMono<SongManager>.Instance.GetCurrentTime() / CurrentClip.length;
                    if (timeProccess < 0.33f)
                    {
                        SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.play_quit_before_33);
                    }
                    if (timeProccess > 0.33f && timeProccess < 0.66f)
                    {
                        SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.play_quit_after_33);
                    }
                    if (timeProccess > 0.66f &&
                        timeProccess < 1f)
                    {
                        SingletonMono<AnalyticTrackingManager>.Instance.LogTracking(EnumTrackingStage.play_quit_after_finish);
                    }
                }
            }
        }
    }

    public IEnumerator HandleLoadScene(string NameScene, Action onDone = null)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(NameScene);
        async.allowSceneActivation = false;
        while (async.progress < 0.7)
        {
            yield return new WaitForEndOfFrame();
        }

        async.allowSceneActivation = true;
        yield return async;
        if (onDone != null)
        {
            onDone();
            onDone = null;
        }
    }

    public void LoadClip(SongProperty song, bool isFromUser, bool isTop10)
    {
        CountSongYour = 1;
        if (SingletonMono<SongManager>.Instance.isPlaying())
        {
            SingletonMono<SongManager>.Instance.Stop(true);
        }
        if (CurrentClip != null)
        {
            if (isTopMusicClip == true)
            {
                isTopMusicClip = false;
            }
            else
            {
                DestroyImmediate(CurrentClip, true);
            }
            CurrentClip = null;
        }

        IgnorePanel.Active();

        StartCoroutine(Supports.LoadClipCoroutine(isFromUser, song.Filename, (clip) =>
        {
            CurrentSong = song;
            if (clip != null)
            {
                CurrentClip = clip;
            }
        }, isTop10));
    }

    public static int indexCurrentSong = 0;
    public static SongProperty NextSong;
    public Sprite Icon;
    public Sprite CurrentIcon;
    public void HandleSaveCurrentSong()
    {
        for (int i = 0; i < SingletonMono<MenuManager>.Instance._listSongData.Count; i++)
        {
            if (SingletonMono<MenuManager>.Instance._listSongData[i].isUnlocked == true)
            {
                indexCurrentSong = i;
            }
            else
            {
                break;
            }
        }
        if (indexCurrentSong == SingletonMono<MenuManager>.Instance._listSongData.Count - 1)
        {
            NextSong = SingletonMono<MenuManager>.Instance._listSongData[indexCurrentSong];
        }
        else
        {
            NextSong = SingletonMono<MenuManager>.Instance._listSongData[indexCurrentSong + 1];
        }
    }

    #region Online

    public void GetListSongOnline()
    {
        ListSongOnline.Clear();
        AddRandom();
        AddTopSong();
    }

    private void AddRandom()
    {
        SongProperty song = new SongProperty();
        song.Name = "Random";
        song.ArtWork = null;
        song.ID = 0;
        song.Artist = string.Empty;
        song.ArtWork = ArtworkRandom;
        ListSongOnline.Add(song);
    }

    private void AddTopSong()
    {
        ListCurrentSong.Clear();
        SongProperty song;
        for (int i = 0; i < jsonDataFromServer.scriptData.song_list.Count; i++)
        {
            song = new SongProperty();
            song.ID = int.Parse(jsonDataFromServer.scriptData.song_list[i].song_id);
            song.Name = jsonDataFromServer.scriptData.song_list[i].name;
            song.Duration = (int)Math.Round(jsonDataFromServer.scriptData.song_list[i].song_length + 0.1f);
            song.Filename = jsonDataFromServer.scriptData.song_list[i].song_path;
            song.isTop10 = true;
            song.Artist = jsonDataFromServer.scriptData.song_list[i].artist;
            Texture2D texture = jsonDataFromServer.scriptData.song_list[i].texture;
            song.ArtWork = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            song.isMinion = false;
            ListSongOnline.Add(song);
            ListCurrentSong.Add(song);
        }
    }
    #endregion

    private void BackPressed()
    {
        SingletonMono<PopupConfirmPanel>.Instance.Active(
        SGLocalizationManager.GetString("POPUP_EXIT_TITLE"),
        SGLocalizationManager.GetString("POPUP_EXIT_CONTENT"),
        true, () => Application.Quit(), null, () => SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(),
        isEffect: false);
    }
}
