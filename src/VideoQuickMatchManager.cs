using System;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Singleton for the video call in progress, with a matched stranger or a friend: the partner, the
/// stranger time limit, what is sent to the partner (face blur state, snowballs, likes, keep-alive,
/// leaving) and the server's messages about the call (partner left, blur state, items, game room).
/// </summary>
public class VideoQuickMatchManager : BaseMananger
{
    /// <summary>
    /// An item the partner threw (1 is a snowball).
    /// </summary>
    public class ItemVideoConnectData
    {
        public string playerId;
        public int itemId;
    }

    /// <summary>
    /// Song and position for an online FaceDance when the game room message names none: the
    /// values the offline game uses.
    /// </summary>
    private const string DEFAULT_FACEDANCE_SONG = "Hiphop_Drift";
    private const int DEFAULT_FACEDANCE_EMO = 1;
    private const int DEFAULT_FACEDANCE_POS = 1;

    public static readonly VideoQuickMatchManager Instance = new VideoQuickMatchManager();

    public UnityEvent OpponentDisconnectHandler = new UnityEvent();
    public UnityEvent<GameType> GameRoomHandler = new UnityEvent<GameType>();
    /// <summary>
    /// Raised with whether the partner's face is in view.
    /// </summary>
    public UnityEvent<bool> BlurHandler = new UnityEvent<bool>();
    public event Action<ItemVideoConnectData> ReceiveVideoConnectHandler;

    /// <summary>
    /// The partner of the current call; null once it ended.
    /// </summary>
    public ContactData Contact { get; private set; }
    public bool IsFriendCall { get; private set; }
    /// <summary>
    /// True from SetParner until this player leaves or the partner does.
    /// </summary>
    public bool InCall { get; private set; }
    /// <summary>
    /// Whether chat in calls is shown translated.
    /// </summary>
    public bool TurnOnTranslate { get; set; }
    /// <summary>
    /// Seconds left of a stranger call, as of the last UpdateCountdownTime.
    /// </summary>
    public int CountdownTime { get; private set; }

    private float _callStartTime;

    /// <summary>
    /// Starts a call with the partner. The stranger limit (Config.LIMIT_TIME_DISCOVER seconds)
    /// counts from here, also across the games played during the call.
    /// </summary>
    public void SetParner(ContactData contact, bool isFriendCall)
    {
        Contact = contact;
        IsFriendCall = isFriendCall;
        InCall = contact != null;
        _callStartTime = Time.time;
        CountdownTime = Config.LIMIT_TIME_DISCOVER;
        MessageManager.Instance.ResetChatOnConnect();
        // The partner joins the recent players ("HistoryFriendRequest").
        if (contact != null)
        {
            FriendManager.Instance.SaveRecordHistory(contact);
        }
    }

    public void UpdateCountdownTime()
    {
        int elapsed = (int)(Time.time - _callStartTime);
        CountdownTime = Mathf.Max(0, Config.LIMIT_TIME_DISCOVER - elapsed);
    }

    #region Send

    /// <summary>
    /// Tells the server this player left the call; only once per call. The callback runs after
    /// the server's answer, or at once when there is no call to leave.
    /// </summary>
    public void SendDisconnect(Action callback = null)
    {
        if (!InCall || Contact == null)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }

        InCall = false;
        string targetId = Contact.id;
        Contact = null;
        new LogEventRequest_sendDisconnect()
            .Set_targetId(targetId)
            .Send(res =>
            {
                LogError("sendDisconnect", res);
                if (callback != null)
                {
                    callback();
                }
            });
    }

    /// <summary>
    /// Tells the partner whether this player's face is in view (1) or not (0).
    /// </summary>
    public void SendFaceBlur(string targetId, int hasFace)
    {
        new LogEventRequest_blurFaceSetting()
            .Set_targetId(targetId)
            .Set_SettingNum(hasFace)
            .Send(res => LogError("blurFaceSetting", res));
    }

    public void SendKeepAlive()
    {
        new LogEventRequest_sendHeartBeat().Send(res => LogError("sendHeartBeat", res));
    }

    public void SendItemVideoConnect(string targetId, int itemId)
    {
        new LogEventRequest_SendItem()
            .Set_target_player_id(targetId)
            .Set_item_id(itemId)
            .Send(res => LogError("SendItem", res));
    }

    /// <summary>
    /// The callback gets whether the server took the like.
    /// </summary>
    public void LikeUser(string targetId, Action<bool> callback)
    {
        new LogEventRequest_LikePlayer()
            .Set_target_id(targetId)
            .Send(res =>
            {
                LogError("LikePlayer", res);
                if (callback != null)
                {
                    callback(!res.HasErrors);
                }
            });
    }

    #endregion

    #region Messages

    protected override void OnMessage(string key, ScriptMessage message)
    {
        base.OnMessage(key, message);
        // Only messages during a call concern it.
        if (!InCall)
        {
            return;
        }

        switch (key)
        {
            case "disconnect_twilio_msg":
                InCall = false;
                OpponentDisconnectHandler.Invoke();
                Contact = null;
                break;
            case "blurFaceSetting_msg":
                HandleBlur(message);
                break;
            case "send_item_msg":
                HandleItem(message);
                break;
            case "msg_match_ready":
                HandleGameRoom(message);
                break;
        }
    }

    /// <summary>
    /// The partner's SendFaceBlur, relayed under the same key: SettingNum 1 means a face.
    /// </summary>
    private void HandleBlur(ScriptMessage message)
    {
        int? setting = message.Data != null ? message.Data.GetInt("SettingNum") : null;
        if (setting.HasValue)
        {
            BlurHandler.Invoke(setting.Value == 1);
        }
    }

    private void HandleItem(ScriptMessage message)
    {
        if (message.Data == null)
        {
            return;
        }

        var data = new ItemVideoConnectData();
        data.playerId = message.Data.GetString("player_id");
        data.itemId = message.Data.GetInt("item_id") ?? 0;
        // Items from anyone but the partner are not part of this call.
        if (!string.IsNullOrEmpty(data.playerId) && data.playerId != Contact.id)
        {
            return;
        }

        if (ReceiveVideoConnectHandler != null)
        {
            ReceiveVideoConnectHandler(data);
        }
    }

    /// <summary>
    /// Both players accepted a game: the message gives the game (game_index, the GameType value)
    /// and its real-time room (host, port, accessToken); FaceDance also takes song_name, emo and
    /// pos.
    /// </summary>
    private void HandleGameRoom(ScriptMessage message)
    {
        GSData data = message.Data;
        int? index = data != null ? data.GetInt("game_index") : null;
        if (!index.HasValue)
        {
            Debug.LogError("msg_match_ready without game_index");
            return;
        }

        string host = data.GetString("host");
        int port = data.GetInt("port") ?? 0;
        string accessToken = data.GetString("accessToken");
        var gameType = (GameType)index.Value;
        switch (gameType)
        {
            case GameType.FaceDance:
                FacedanceGame.Instance.SetupConnection(host, port, accessToken);
                FacedanceGame.Instance.InitFacedance(
                    data.GetString("song_name") ?? DEFAULT_FACEDANCE_SONG,
                    data.GetInt("emo") ?? DEFAULT_FACEDANCE_EMO,
                    data.GetInt("pos") ?? DEFAULT_FACEDANCE_POS);
                break;
            case GameType.FaceDraw:
                FaceDrawGame.Instance.SetupConnection(host, port, accessToken);
                break;
            default:
                Debug.LogError("msg_match_ready for a game the call has no room for: " + gameType);
                return;
        }

        GameRoomHandler.Invoke(gameType);
    }

    #endregion

    private static void LogError(string eventKey, LogEventResponse res)
    {
        if (res.HasErrors)
        {
            Debug.LogError(eventKey + " error: " + res.Errors.JSON);
        }
    }
}
