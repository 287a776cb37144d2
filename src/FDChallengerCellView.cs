/*
 * Fills and drives one row of a player list shared by four tabs. Init reads the tab from FDPanel
 * and shows only the buttons that tab uses. After Init, Update calls Refresh every frame, so
 * changes other code makes to the player's flags, countdown and result, and to the shared avatar
 * cache, appear without rebinding. Button handlers either change player and list state directly or
 * send a GameSparks log-event request and update ScrollFDChallengeController's lists when the
 * reply arrives. Init can rebind the row while a request is out, so each reply callback works on a
 * local copy of the player taken before sending.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the challenge panel. What it offers depends on the tab: accept a challenge, fight
/// or chat with a friend, answer a friend request, or ask a searched player to be friends.
/// </summary>
public class FDChallengerCellView : EnhancedScrollerCellView
{
    public Text textName;
    public Text textMessage;
    public Text textTime;
    public Text textResult;
    public Text textCountdown;
    public Image imgAvatar;
    public GameObject objOver;

    [Header("Challenges")]
    public Button btnAccept;
    [Header("Friends")]
    public Button btnFight;
    public Button btnChat;
    [Header("Friend requests")]
    public Button btnAcceptFriend;
    public Button btnDenyFriend;
    [Header("Search")]
    public Button btnAddFriend;

    /// <summary>
    /// Null until Init; Update and every handler check it first, since Refresh dereferences it.
    /// </summary>
    private FDPlayer _player;
    /// <summary>
    /// Captured at Init; switching tabs without calling Init again leaves the row with the old
    /// tab's buttons and rules.
    /// </summary>
    private TYPEPANEL _type;
    /// <summary>
    /// Cleared on each Init, so a reused row drops the previous player's picture and looks up the
    /// new one; once set, Refresh stops searching the cache.
    /// </summary>
    private bool _hasAvatar;

    void Awake()
    {
        btnAccept.onClick.AddListener(OnAccept);
        btnFight.onClick.AddListener(OnFight);
        btnChat.onClick.AddListener(OnChat);
        btnAcceptFriend.onClick.AddListener(OnAcceptFriend);
        btnDenyFriend.onClick.AddListener(OnDenyFriend);
        btnAddFriend.onClick.AddListener(OnAddFriend);
    }

    public void Init(FDPlayer player, int cellIndex)
    {
        _player = player;
        _type = SingletonMono<FDPanel>.Instance.typePanel;
        _hasAvatar = false;

        textName.text = player.name;
        // Message and time belong to the challenge tab; other tabs blank them so a reused row
        // keeps no stale text.
        textMessage.text = _type == TYPEPANEL.CHALLENGER ? player.textMessFDChallenger : string.Empty;
        textTime.text = _type == TYPEPANEL.CHALLENGER ? player.lastDateTime : string.Empty;
        imgAvatar.sprite = ScrollFDChallengeController.instance.spriteDefaultAvatar;

        btnAccept.gameObject.SetActive(_type == TYPEPANEL.CHALLENGER);
        btnFight.gameObject.SetActive(_type == TYPEPANEL.FRIENDS);
        btnChat.gameObject.SetActive(_type == TYPEPANEL.FRIENDS);
        btnAcceptFriend.gameObject.SetActive(_type == TYPEPANEL.PENDING);
        btnDenyFriend.gameObject.SetActive(_type == TYPEPANEL.PENDING);
        btnAddFriend.gameObject.SetActive(_type == TYPEPANEL.Searching && !player.isFriend);
        // Re-enabled on each bind because OnAddFriend leaves it off after a successful request.
        btnAddFriend.interactable = true;

        Refresh();
    }

    void Update()
    {
        if (_player != null)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Follows what changes while the row is shown: time-outs, cool-downs, results and the avatar
    /// once it has loaded.
    /// </summary>
    void Refresh()
    {
        if (!_hasAvatar)
        {
            Texture2D texture;
            // The cache is keyed by GameSparks id. A missing or null texture leaves _hasAvatar
            // false, so the lookup repeats every frame until the picture arrives.
            if (ScrollFDChallengeController.dicImgAvatar.TryGetValue(_player.idGameSpark, out texture) && texture != null)
            {
                imgAvatar.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                _hasAvatar = true;
            }
        }

        bool challenge = _type == TYPEPANEL.CHALLENGER;
        // The over marker shows only for a challenge closed before it was answered; once accepted,
        // the localized result shows in its place.
        objOver.SetActive(challenge && _player.isOver && !_player.isDisableAcceptBtn);
        // Not tied to the tab, as the button is hidden off the challenge tab anyway.
        btnAccept.interactable = !_player.isOver && !_player.isDisableAcceptBtn;
        textResult.gameObject.SetActive(challenge && _player.isDisableAcceptBtn);
        if (challenge && _player.isDisableAcceptBtn)
        {
            textResult.text = SGLocalizationManager.GetString(ResultKey(_player.gameResult));
        }

        // While a friend's re-challenge is off, the row shows countdownEnableReChallenge with an
        // "s", so 12 reads "12s"; the row only displays the value and never lowers it.
        bool coolingDown = _type == TYPEPANEL.FRIENDS && !_player.isEnableButtonReChallenge;
        btnFight.interactable = _player.isEnableButtonReChallenge;
        textCountdown.gameObject.SetActive(coolingDown);
        if (coolingDown)
        {
            textCountdown.text = _player.countdownEnableReChallenge + "s";
        }
    }

    /// <summary>
    /// Any result other than WIN or DRAW, LOSE included, gets the losing text.
    /// </summary>
    static string ResultKey(ResultMultiPlay result)
    {
        switch (result)
        {
            case ResultMultiPlay.WIN:
                return "YOU_WIN";
            case ResultMultiPlay.DRAW:
                return "YOU_DRAW";
            default:
                return "YOU_LOSE";
        }
    }

    /// <summary>
    /// Used on a challenge just received, before it is listed: an earlier open challenge from the
    /// same player is closed, so only the newest one can be accepted.
    /// </summary>
    public void MatchingFDChallenger(FDPlayer newChallenger)
    {
        ScrollFDChallengeController controller = ScrollFDChallengeController.instance;
        if (controller == null)
        {
            return;
        }

        // Only still-open challenges from the same GameSparks id are closed; accepted ones keep
        // their result display.
        foreach (FDPlayer player in controller._data)
        {
            if (player.idGameSpark == newChallenger.idGameSpark && !player.isDisableAcceptBtn)
            {
                player.isOver = true;
            }
        }
    }

    /// <summary>
    /// Accepts the challenge with three songs: the challenger's song, when named, and songs drawn
    /// from the online list.
    /// </summary>
    void OnAccept()
    {
        if (_player == null || _player.isOver || _player.isDisableAcceptBtn)
        {
            return;
        }

        // A copy, so removing drawn songs leaves GameManager's list as it was.
        List<SongProperty> songs = new List<SongProperty>(SingletonMono<GameManager>.Instance.ListSongOnline);
        int[] ids = new int[3];
        int first = 0;
        if (_player.idSong.HasValue)
        {
            ids[0] = _player.idSong.Value;
            // Removed so the challenger's song cannot be drawn again for the other two slots.
            songs.RemoveAll(s => s.ID == ids[0]);
            first = 1;
        }
        // Two more songs are needed when the challenger named one, and three otherwise. With too
        // few, the accept stops before any state changes and the row stays open.
        if (songs.Count < ids.Length - first)
        {
            Debug.LogError("Not enough online songs to accept a challenge");
            return;
        }
        for (int i = first; i < ids.Length; i++)
        {
            // The int overload of Random.Range excludes its upper bound, so pick is always a valid
            // index; removing each pick means the same entry is never drawn twice.
            int pick = Random.Range(0, songs.Count);
            ids[i] = songs[pick].ID;
            songs.RemoveAt(pick);
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        FaceDanceManager.SongId = ids[0];
        FaceDanceManager.SongId1 = ids[1];
        FaceDanceManager.SongId2 = ids[2];
        ScrollFDChallengeController.currentID = _player.idMatch;
        // Set and saved before the server call, so the guard at the top refuses a second press.
        _player.isDisableAcceptBtn = true;
        ScrollFDChallengeController.instance.SaveDataChallenger();
        SingletonPersistent<GameSparkController>.Instance.AcceptChallenge(_player.idGameSpark, _player.name, ids[0], ids[1], ids[2]);
    }

    /// <summary>
    /// Challenges the friend, then waits TIME_RETRY seconds before he can be challenged again.
    /// </summary>
    void OnFight()
    {
        if (_player == null || !_player.isEnableButtonReChallenge)
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        FDPlayer player = _player;
        player.isEnableButtonReChallenge = false;
        player.countdownEnableReChallenge = (int)OnlineManagerVariable.TIME_RETRY;
        ScrollFDChallengeController.instance.DisableReChallengeButton(player.idGameSpark);
        new LogEventRequest_SendNotification()
            .Set_target_player_id(player.idGameSpark)
            .Send(res =>
            {
                // On error the cool-down is cancelled, and the next Refresh enables the fight
                // button again.
                if (res.HasErrors)
                {
                    Debug.LogError("SendNotification error: " + res.Errors.JSON);
                    player.countdownEnableReChallenge = 0;
                    player.isEnableButtonReChallenge = true;
                }
            });
    }

    void OnChat()
    {
        if (_player == null)
        {
            return;
        }

        Texture2D avatar;
        if (!ScrollFDChallengeController.dicImgAvatar.TryGetValue(_player.idGameSpark, out avatar) || avatar == null)
        {
            avatar = ScrollFDChallengeController.instance.spriteDefaultAvatar.texture;
        }
        SingletonMono<FDPanel>.Instance.chatPanel.SetData(_player.idGameSpark, _player.name, false, avatar);
    }

    void OnAcceptFriend()
    {
        FDPlayer player = _player;
        if (player == null)
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        // Disabled while the request is out and enabled again whatever the reply.
        btnAcceptFriend.interactable = false;
        new LogEventRequest_acceptFriendRequest()
            .Set_player_id(player.idGameSpark)
            .Send(res =>
            {
                btnAcceptFriend.interactable = true;
                if (res.HasErrors)
                {
                    Debug.LogError("acceptFriendRequest error: " + res.Errors.JSON);
                    return;
                }

                ScrollFDChallengeController controller = ScrollFDChallengeController.instance;
                controller._PendingList.Remove(player);
                player.isFriend = true;
                // Added at the front only when no friend with the same id is listed, so a repeated
                // acceptance does not duplicate the friend.
                if (!controller._friendList.Exists(f => f.idGameSpark == player.idGameSpark))
                {
                    controller._friendList.Insert(0, player);
                }
                SingletonMono<FDPanel>.Instance.imgNewFriend.enabled = true;
                controller.ReloadPending();
            });
    }

    void OnDenyFriend()
    {
        FDPlayer player = _player;
        if (player == null)
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        btnDenyFriend.interactable = false;
        new LogEventRequest_denyFriendrequest()
            .Set_targetId(player.idGameSpark)
            .Send(res =>
            {
                btnDenyFriend.interactable = true;
                if (res.HasErrors)
                {
                    Debug.LogError("denyFriendrequest error: " + res.Errors.JSON);
                    return;
                }

                ScrollFDChallengeController.instance._PendingList.Remove(player);
                ScrollFDChallengeController.instance.ReloadPending();
            });
    }

    void OnAddFriend()
    {
        FDPlayer player = _player;
        if (player == null || player.isFriend)
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        // Stays disabled after a successful request, so this binding cannot send it twice; only an
        // error or the next Init enables it again.
        btnAddFriend.interactable = false;
        new LogEventRequest_friendRequest()
            .Set_player_id(player.idGameSpark)
            .Send(res =>
            {
                if (res.HasErrors)
                {
                    Debug.LogError("friendRequest error: " + res.Errors.JSON);
                    btnAddFriend.interactable = true;
                }
            });
    }
}
