using System;
using System.Collections.Generic;
using System.IO;
using Facebook.Unity;
using GameSparks.Api.Requests;
using UnityEngine;

/// <summary>
/// The older game's record of the signed-in player: the lobby name, avatar and genders, hearts,
/// spins, free-coin time and duel results, kept on this device in PlayerPrefs. The program's login
/// and profile stay the source of the player id, and of the name and gender on the server; the
/// coins are the older game's own (CoinManager's).
/// </summary>
public class GameSparksLoginManager : SingletonPersistent<GameSparksLoginManager>
{
    /// <summary>
    /// Hearts refill up to this count; it matches UserInfoHeart's own maximum.
    /// </summary>
    private const int MAX_HEART = 5;
    /// <summary>
    /// Size in pixels asked for with GetAvatarURL, the same as the Facebook pictures.
    /// </summary>
    private const long AVATAR_SIZE = 512;
    private const string AVATAR_FILE = "online_avatar.png";

    private const string KEY_USER_ID = "userID";
    private const string KEY_HEART = "USER_INFO_HEART";
    private const string KEY_TIME_HEART = "USER_INFO_TIME_HEART";
    private const string KEY_TOTAL_SPIN = "KEY_DATA_TOTAL_SPIN";
    private const string KEY_TIME_FREE_COIN = "KEY_TIME_FREE_COIN";
    private const string KEY_FB_ID = "KEY_ONLINE_FB_ID";
    private const string KEY_USER_NAME = "KEY_ONLINE_USER_NAME";
    private const string KEY_GENDER_NUM = "KEY_ONLINE_GENDER";
    private const string KEY_CHALLENGE_GENDER = "KEY_ONLINE_CHALLENGE_GENDER";
    private const string KEY_ACCEPT_SHARE = "KEY_ONLINE_ACCEPT_SHARE";
    private const string KEY_STATUS_AVATAR = "KEY_ONLINE_STATUS_AVATAR";
    private const string KEY_PLAY_QUICK_COUNT = "KEY_ONLINE_PLAY_QUICK_COUNT";
    private const string KEY_TOTAL_CHALLENGE = "KEY_ONLINE_TOTAL_CHALLENGE";
    private const string KEY_WIN = "KEY_ONLINE_WIN";
    private const string KEY_DRAW = "KEY_ONLINE_DRAW";
    private const string KEY_LOSE = "KEY_ONLINE_LOSE";
    private const string KEY_LEVEL = "KEY_ONLINE_LEVEL";
    private const string KEY_EXP = "KEY_ONLINE_EXP";

    /// <summary>
    /// The signed-in player as the older screens read it.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// The program's player id, known once its profile has loaded.
        /// </summary>
        public string userID
        {
            get { return PlayerManager.Instance.Player.id; }
        }

        /// <summary>
        /// The older game's coin balance, as CoinManager keeps it.
        /// </summary>
        public int coin
        {
            get { return DataManager.GetInt(SaveTag.COIN_NUM, 0); }
        }

        public string fbID = string.Empty;
        public string userName = string.Empty;
        public Sprite avartar;
        /// <summary>
        /// MyGender as an int: 0 female, 1 male.
        /// </summary>
        public int genderNum;
        /// <summary>
        /// ChallengeGender as an int.
        /// </summary>
        public int ChallengeGender = (int)global::ChallengeGender.Both;
        /// <summary>
        /// 1 once the player agreed to be listed in the online lobby.
        /// </summary>
        public int acceptShare;
        /// <summary>
        /// global::StatusAvatar as an int.
        /// </summary>
        public int StatusAvatar;
        public int playQuickPlayCount;
        public int total_spin;
        /// <summary>
        /// Seconds left of free play; hearts are not spent while it runs.
        /// </summary>
        public int time_free_coin;
        public int winNum;
        public int drawNum;
        public int loseNum;
        /// <summary>
        /// Challenges the player can still send from the online lobby.
        /// </summary>
        public int totalChallenge;
        /// <summary>
        /// Completed quest ids, each followed by a comma ("3,1,2,").
        /// </summary>
        public string ListQuestComplete = string.Empty;
        public UserInfoHeart userInfoHeart = new UserInfoHeart();
        public UserInfoLevel userInfoLevel = new UserInfoLevel();
    }

    public UserInfo userinfo = new UserInfo();

    /// <summary>
    /// Called with the new balance whenever the coin balance changes.
    /// </summary>
    public Action<int> OnActionChangeCoin = delegate { };

    /// <summary>
    /// Raised when the player's lobby avatar changes.
    /// </summary>
    public event Action OnActionLoadMyAvatar;

    private float _secondTimer;
    private int _lastCoin;
    private bool _listening;

    protected override void Awake()
    {
        base.Awake();
        if (Instance != this)
        {
            return;
        }

        LoadUserInfo();
        _lastCoin = userinfo.coin;
        PlayerManager.Instance.UpdatePlayerHandler.AddListener(OnPlayerUpdated);
        _listening = true;
    }

    /// <summary>
    /// GameManager counts the challenges while the older game runs; it starts from the saved count.
    /// </summary>
    void Start()
    {
        if (Instance == this && !SingletonMono<GameManager>.IsNull())
        {
            SingletonMono<GameManager>.Instance.TotalChallenge = userinfo.totalChallenge;
        }
    }

    protected override void OnDestroy()
    {
        if (_listening)
        {
            PlayerManager.Instance.UpdatePlayerHandler.RemoveListener(OnPlayerUpdated);
            _listening = false;
        }
        base.OnDestroy();
    }

    #region Local record

    void LoadUserInfo()
    {
        userinfo.fbID = PlayerPrefs.GetString(KEY_FB_ID, string.Empty);
        userinfo.userName = PlayerPrefs.GetString(KEY_USER_NAME, string.Empty);
        userinfo.genderNum = PlayerPrefs.GetInt(KEY_GENDER_NUM, (int)MyGender.Female);
        userinfo.ChallengeGender = PlayerPrefs.GetInt(KEY_CHALLENGE_GENDER, (int)ChallengeGender.Both);
        userinfo.acceptShare = PlayerPrefs.GetInt(KEY_ACCEPT_SHARE, 0);
        userinfo.StatusAvatar = PlayerPrefs.GetInt(KEY_STATUS_AVATAR, (int)StatusAvatar.Avatar);
        userinfo.playQuickPlayCount = PlayerPrefs.GetInt(KEY_PLAY_QUICK_COUNT, 0);
        userinfo.total_spin = PlayerPrefs.GetInt(KEY_TOTAL_SPIN, 0);
        userinfo.time_free_coin = PlayerPrefs.GetInt(KEY_TIME_FREE_COIN, 0);
        userinfo.winNum = PlayerPrefs.GetInt(KEY_WIN, 0);
        userinfo.drawNum = PlayerPrefs.GetInt(KEY_DRAW, 0);
        userinfo.loseNum = PlayerPrefs.GetInt(KEY_LOSE, 0);
        userinfo.totalChallenge = PlayerPrefs.GetInt(KEY_TOTAL_CHALLENGE, OnlineManagerVariable.TOTAL_ADD_CHALLENE);
        userinfo.ListQuestComplete = PlayerPrefs.GetString(SaveTag.ListQuestComplete, string.Empty);

        // A running refill countdown goes in first, so setting the hearts does not restart it.
        int timeHeart = PlayerPrefs.GetInt(KEY_TIME_HEART, 0);
        if (timeHeart > 0)
        {
            userinfo.userInfoHeart.Time_heart = timeHeart;
        }
        userinfo.userInfoHeart.Heart = PlayerPrefs.GetInt(KEY_HEART, MAX_HEART);

        LoadLevel();
        LoadAvatarFile();
    }

    /// <summary>
    /// Twenty levels; leaving level n takes 100 × n experience. Every level has its rank title:
    /// Rookie from level 1, Dancer from 5, Star from 10, Superstar from 15 and Legend at 20.
    /// </summary>
    void LoadLevel()
    {
        string[] titles = { "Rookie", "Dancer", "Star", "Superstar", "Legend" };
        UserInfoLevel info = userinfo.userInfoLevel;
        info.list_level = new List<long>();
        info.rank_level = new List<int>();
        info.rank_title = new List<string>();
        for (int level = 1; level <= 20; level++)
        {
            info.list_level.Add(100L * level);
            info.rank_level.Add(level);
            info.rank_title.Add(titles[level / 5]);
        }
        info.level = Mathf.Clamp(PlayerPrefs.GetInt(KEY_LEVEL, 1), 1, info.list_level.Count);
        info.current_exp = long.Parse(PlayerPrefs.GetString(KEY_EXP, "0"));
    }

    string AvatarPath
    {
        get { return Path.Combine(Application.persistentDataPath, AVATAR_FILE); }
    }

    void LoadAvatarFile()
    {
        if (!File.Exists(AvatarPath))
        {
            return;
        }

        Texture2D texture = new Texture2D(2, 2);
        if (texture.LoadImage(File.ReadAllBytes(AvatarPath)))
        {
            userinfo.avartar = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
        }
    }

    /// <summary>
    /// The lobby choices; the challenged gender changes without a call here, so it goes along.
    /// </summary>
    void SaveProfile()
    {
        PlayerPrefs.SetString(KEY_FB_ID, userinfo.fbID);
        PlayerPrefs.SetString(KEY_USER_NAME, userinfo.userName);
        PlayerPrefs.SetInt(KEY_GENDER_NUM, userinfo.genderNum);
        PlayerPrefs.SetInt(KEY_CHALLENGE_GENDER, userinfo.ChallengeGender);
        PlayerPrefs.SetInt(KEY_ACCEPT_SHARE, userinfo.acceptShare);
        PlayerPrefs.SetInt(KEY_STATUS_AVATAR, userinfo.StatusAvatar);
    }

    void SaveTimers()
    {
        PlayerPrefs.SetInt(KEY_TIME_FREE_COIN, userinfo.time_free_coin);
        PlayerPrefs.SetInt(KEY_TIME_HEART, userinfo.userInfoHeart.Time_heart);
        PlayerPrefs.SetInt(KEY_HEART, userinfo.userInfoHeart.Heart);
        PlayerPrefs.SetInt(KEY_LEVEL, userinfo.userInfoLevel.level);
        PlayerPrefs.SetString(KEY_EXP, userinfo.userInfoLevel.current_exp.ToString());
        PlayerPrefs.Save();
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SaveProfile();
            SaveTimers();
        }
    }

    void OnApplicationQuit()
    {
        SaveProfile();
        SaveTimers();
    }

    /// <summary>
    /// Follows the coin balance, and counts real seconds for the heart refill and the free-play
    /// time.
    /// </summary>
    void Update()
    {
        int coin = userinfo.coin;
        if (coin != _lastCoin)
        {
            _lastCoin = coin;
            if (OnActionChangeCoin != null)
            {
                OnActionChangeCoin(coin);
            }
        }

        _secondTimer += Time.unscaledDeltaTime;
        while (_secondTimer >= 1f)
        {
            _secondTimer -= 1f;
            TickSecond();
        }
    }

    void TickSecond()
    {
        UserInfoHeart heart = userinfo.userInfoHeart;
        if (heart.Heart < MAX_HEART && heart.Time_heart > 0)
        {
            int before = heart.Heart;
            heart.Time_heart = heart.Time_heart - 1;
            if (heart.Heart != before)
            {
                PlayerPrefs.SetInt(KEY_HEART, heart.Heart);
            }
        }

        if (userinfo.time_free_coin > 0)
        {
            userinfo.time_free_coin--;
            if (userinfo.time_free_coin == 0)
            {
                PlayerPrefs.SetInt(KEY_TIME_FREE_COIN, 0);
            }
        }
    }

    void OnPlayerUpdated(PlayerInfo player)
    {
        if (!string.IsNullOrEmpty(player.id))
        {
            PlayerPrefs.SetString(KEY_USER_ID, player.id);
        }
    }

    #endregion

    #region Duel record

    public void SetTotalChallenge(int total)
    {
        userinfo.totalChallenge = total;
        PlayerPrefs.SetInt(KEY_TOTAL_CHALLENGE, total);
    }

    /// <summary>
    /// Stores the win, draw and lose counts the result screen has just raised.
    /// </summary>
    public void SetBattleInfo()
    {
        PlayerPrefs.SetInt(KEY_WIN, userinfo.winNum);
        PlayerPrefs.SetInt(KEY_DRAW, userinfo.drawNum);
        PlayerPrefs.SetInt(KEY_LOSE, userinfo.loseNum);
        PlayerPrefs.Save();
    }

    #endregion

    #region Lobby profile

    /// <summary>
    /// Fills player.urlAvatarUpload from the server; the callback runs only when a URL came back.
    /// </summary>
    public void GetAvatarbyId(PlayerInfo player, Action onDone)
    {
        new LogEventRequest_GetAvatarURL()
            .Set_playerID(player.id)
            .Set_size(AVATAR_SIZE)
            .Send(res =>
            {
                if (res.HasErrors)
                {
                    Debug.LogError("GetAvatarURL error: " + res.Errors.JSON);
                    return;
                }

                string url = res.ScriptData != null ? res.ScriptData.GetString("URL") : null;
                if (string.IsNullOrEmpty(url))
                {
                    Debug.LogError("GetAvatarURL: no URL for " + player.id);
                    return;
                }

                player.urlAvatarUpload = url;
                if (onDone != null)
                {
                    onDone();
                }
            });
    }

    /// <summary>
    /// The player's own gender goes to the program's profile on the server (0 female, 1 male).
    /// </summary>
    public void SetGenderToServer(int genderNum)
    {
        userinfo.genderNum = genderNum;
        SaveProfile();

        PlayerInfo player = PlayerManager.Instance.Player;
        PlayerManager.Instance.SetPlayerInfo(player.displayName, genderNum, player.age, player.about,
            player.genderFollow, new List<int>(player.interestings), null);
    }

    public void SetAcceptShare()
    {
        userinfo.acceptShare = 1;
        SaveProfile();
    }

    /// <summary>
    /// Lists the player in the online lobby: the lobby name is kept and the server is told the
    /// player is free for a match.
    /// </summary>
    public void AddPlayerOnline(string fbId, string userName)
    {
        userinfo.fbID = fbId ?? string.Empty;
        userinfo.userName = userName ?? string.Empty;
        SaveProfile();

        if (GameSparkController.Instance != null)
        {
            GameSparkController.Instance.UpdateStatus();
        }
    }

    /// <summary>
    /// Signs in to Facebook for the lobby's name and picture; the lobby screen is told when done.
    /// A failed sign-in leaves fbID empty.
    /// </summary>
    public void CallFBLogin()
    {
        if (!FB.IsInitialized)
        {
            FB.Init(FacebookLogin);
        }
        else
        {
            FacebookLogin();
        }
    }

    void FacebookLogin()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile" }, result =>
        {
            if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error) || result.AccessToken == null)
            {
                Debug.LogError("Facebook login failed: " + (result != null ? result.Error : null));
                NotifyLobbyLogin();
                return;
            }

            userinfo.fbID = result.AccessToken.UserId;
            SaveProfile();
            FB.API("/me?fields=name", HttpMethod.GET, me =>
            {
                object name;
                if (string.IsNullOrEmpty(me.Error) && me.ResultDictionary != null
                    && me.ResultDictionary.TryGetValue("name", out name) && name != null)
                {
                    userinfo.userName = name.ToString();
                    SaveProfile();
                }
                NotifyLobbyLogin();
            });
        });
    }

    void NotifyLobbyLogin()
    {
        if (OnlineManager.Instance != null)
        {
            OnlineManager.Instance.HandleFacebookLogin();
        }
    }

    /// <summary>
    /// Keeps the cropped picture as the lobby avatar, on this device.
    /// </summary>
    public void UploadAvatarData(Texture2D texture)
    {
        if (texture == null)
        {
            return;
        }

        File.WriteAllBytes(AvatarPath, texture.EncodeToPNG());
        SetAvatar(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f));
    }

    public void SetAvatar(Sprite sprite)
    {
        userinfo.avartar = sprite;
        if (OnActionLoadMyAvatar != null)
        {
            OnActionLoadMyAvatar();
        }
    }

    /// <summary>
    /// The lobby name is also the program's display name on the server.
    /// </summary>
    public void ChangedisplayName(string displayName)
    {
        userinfo.userName = displayName;
        SaveProfile();
        PlayerManager.Instance.SetPlayerInfo(displayName, PlayerManager.Instance.Player.age, null);
    }

    public void SetStatusAvatar(int status)
    {
        userinfo.StatusAvatar = status;
        SaveProfile();
    }

    /// <summary>
    /// Counts the visits to the quick match screen.
    /// </summary>
    public void AddPlayQuickPlayCount()
    {
        userinfo.playQuickPlayCount++;
        PlayerPrefs.SetInt(KEY_PLAY_QUICK_COUNT, userinfo.playQuickPlayCount);
    }

    #endregion
}
