using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.RT;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Persistent link to the GameSparks backend: it starts the SDK, reports the connection state,
/// logs in, and sends the requests that screens make without a manager of their own.
/// </summary>
public class GameSparkController : SingletonPersistent<GameSparkController>
{
    /// <summary>
    /// Status sent by UpdateStatus: the player has left a call or game and is free again.
    /// </summary>
    private const long STATUS_FREE = 0;
    private const string CHAT_MESSAGE = "chat_message";
    private static readonly List<string> FACEBOOK_PERMISSIONS = new List<string> { "public_profile", "email", "user_friends" };

    /// <summary>
    /// Raised once the server can be used: on the first connection, after the client version
    /// check, and again whenever the Init scene asks while already connected.
    /// </summary>
    public UnityEvent ServerReadyHandler = new UnityEvent();
    public UnityEvent ServerDisconnectHandler = new UnityEvent();
    /// <summary>
    /// Raised when the connection comes back after it was lost once the app was running.
    /// </summary>
    public UnityEvent ReconnectServiceHandler = new UnityEvent();

    /// <summary>
    /// Set by the client version check when the server requires a newer build.
    /// </summary>
    public bool shouldUpdate;

    /// <summary>
    /// The friend chat window that is open, if any; incoming chat from that friend is shown in it.
    /// </summary>
    public ChatPanelController chatController;

    private bool _started;
    private bool _wasReady;
    private string _opponentId;

    #region Connection

    public void GameSparksInit()
    {
        if (!_started)
        {
            _started = true;
            GS.GameSparksAvailable += OnGameSparksAvailable;
            ScriptMessage.Listener += OnScriptMessage;
            if (GetComponent<GameSparksUnity>() == null)
            {
                gameObject.AddComponent<GameSparksUnity>();
            }
        }
        else if (GS.Available)
        {
            // Already connected, for example after a reconnect reloaded the Init scene: its view
            // still waits for the ready event.
            StartCoroutine(IE_RaiseServerReady());
        }
    }

    public void NewConnect()
    {
        Debug.Log("GameSparks reconnect");
        GS.Reconnect();
    }

    IEnumerator IE_RaiseServerReady()
    {
        yield return null;
        ServerReadyHandler.Invoke();
    }

    void OnGameSparksAvailable(bool available)
    {
        if (this == null)
        {
            GS.GameSparksAvailable -= OnGameSparksAvailable;
            return;
        }

        if (!available)
        {
            ServerDisconnectHandler.Invoke();
            return;
        }

        if (_wasReady)
        {
            ReconnectServiceHandler.Invoke();
            return;
        }

        CheckClientVersion(() =>
        {
            _wasReady = true;
            ServerReadyHandler.Invoke();
        });
    }

    /// <summary>
    /// A failed check leaves shouldUpdate false; the app goes on either way.
    /// </summary>
    void CheckClientVersion(Action done)
    {
        new LogEventRequest_CheckClientVersion()
            .Set_clientVersion(Model.Instance.BuildVersion)
            .Set_platform((long)CurrentPlatform())
            .Send(res =>
            {
                if (res.HasErrors)
                {
                    Debug.LogError("CheckClientVersion error: " + res.Errors.JSON);
                }
                else if (res.ScriptData != null)
                {
                    shouldUpdate = res.ScriptData.GetBoolean("shouldUpdate") == true;
                }

                done();
            });
    }

    static Platform CurrentPlatform()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? Platform.iOS : Platform.Android;
    }

    /// <summary>
    /// Leaves the real-time match, and tells the server when the opponent is known.
    /// </summary>
    public void SelfDisconnect()
    {
        GameSparksRTUnity.Instance.Disconnect();
        if (!string.IsNullOrEmpty(_opponentId))
        {
            new LogEventRequest_sendDisconnect()
                .Set_targetId(_opponentId)
                .Send(res => LogError("sendDisconnect", res));
        }
    }

    #endregion

    #region Login

    /// <summary>
    /// The success callback gets true for a new player, who still has to fill in a profile.
    /// </summary>
    public void LoginWithDeviceID(Action<bool> onSuccess, Action onFail)
    {
        new DeviceAuthenticationRequest()
            .SetDeviceId(SystemInfo.deviceUniqueIdentifier)
            .SetDeviceOS(CurrentPlatform() == Platform.iOS ? "IOS" : "ANDROID")
            .Send(res => OnAuthenticated(res, onSuccess, onFail));
    }

    /// <summary>
    /// Signs in to Facebook first when needed, then logs in to GameSparks with its access token.
    /// </summary>
    public void LoginWithFacebookID(Action<bool> onSuccess, Action onFail)
    {
        if (FB.IsLoggedIn)
        {
            ConnectFacebook(onSuccess, onFail);
            return;
        }

        FB.LogInWithReadPermissions(FACEBOOK_PERMISSIONS, result =>
        {
            if (result == null || result.Cancelled || !string.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
            {
                Debug.LogError("Facebook login failed: " + (result != null ? result.Error : null));
                if (onFail != null)
                    onFail();
                return;
            }

            ConnectFacebook(onSuccess, onFail);
        });
    }

    void ConnectFacebook(Action<bool> onSuccess, Action onFail)
    {
        new FacebookConnectRequest()
            .SetAccessToken(AccessToken.CurrentAccessToken.TokenString)
            .SetSwitchIfPossible(true)
            .Send(res => OnAuthenticated(res, onSuccess, onFail));
    }

    void OnAuthenticated(AuthenticationResponse res, Action<bool> onSuccess, Action onFail)
    {
        if (res.HasErrors)
        {
            Debug.LogError("GameSparks login error: " + res.Errors.JSON);
            if (onFail != null)
                onFail();
            return;
        }

        Debug.Log("GameSparks login: " + res.UserId + (res.NewPlayer == true ? " (new player)" : string.Empty));
        if (onSuccess != null)
            onSuccess(res.NewPlayer == true);
    }

    #endregion

    #region Player

    public void UpdateStatus()
    {
        new LogEventRequest_updateStatusPlayer()
            .Set_status(STATUS_FREE)
            .Send(res => LogError("updateStatusPlayer", res));
    }

    /// <summary>
    /// The snapshot is the screen the user reported from; ReportPlayer carries no image, so it
    /// stays on the device. The callback gets whether the server took the report.
    /// </summary>
    public void SendReport(string targetId, Texture2D snapshot, Action<bool> callback, int reportType, int reportGender)
    {
        new LogEventRequest_ReportPlayer()
            .Set_targetId(targetId)
            .Set_reportContentSex(reportType)
            .Set_reportGender(reportGender)
            .Send(res =>
            {
                LogError("ReportPlayer", res);
                if (callback != null)
                    callback(!res.HasErrors);
            });
    }

    #endregion

    #region Friends and chat

    public void SendChatMessage(string playerId, string message)
    {
        new LogEventRequest_sendChatMessage()
            .Set_player_id(playerId)
            .Set_message(message)
            .Set_lastMsgTime(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
            .Send(res => LogError("sendChatMessage", res));
    }

    public void SendRemoveFriend(string playerId)
    {
        new LogEventRequest_RemoveFriend()
            .Set_friendId(playerId)
            .Send(res => LogError("RemoveFriend", res));
    }

    /// <summary>
    /// Chat from the friend whose window is open goes into that window, which also logs it.
    /// </summary>
    void OnScriptMessage(ScriptMessage msg)
    {
        if (this == null)
        {
            ScriptMessage.Listener -= OnScriptMessage;
            return;
        }

        if (msg.HasErrors || msg.ExtCode != CHAT_MESSAGE || msg.Data == null)
        {
            return;
        }

        string senderId = msg.Data.GetString("player_id");
        if (chatController != null && chatController.playerID == senderId)
        {
            chatController.scroller.AddStringOtherMessage(msg.Data.GetString("message"));
        }
    }

    #endregion

    #region Challenge match

    /// <summary>
    /// The challenger becomes the opponent of the match lobby.
    /// </summary>
    public void AcceptChallenge(string challengerId, string challengerName, int idSong, int idSong1, int idSong2)
    {
        _opponentId = challengerId;
        new LogEventRequest_AcceptChallenge()
            .Set_challengerId(challengerId)
            .Set_challengerName(challengerName)
            .Set_idSong(idSong)
            .Set_idSong1(idSong1)
            .Set_idSong2(idSong2)
            .Send(res => LogError("AcceptChallenge", res));
    }

    /// <summary>
    /// Shows the opponent the filters this player picked.
    /// </summary>
    public void SendOtherItem()
    {
        foreach (int itemId in SingletonMono<VisageFilterController>.Instance.lastChosenItem)
        {
            if (itemId != 0)
            {
                SendItem(itemId);
            }
        }
    }

    /// <summary>
    /// Item 0 is no item, so the opponent clears what it showed.
    /// </summary>
    public void SendClearItem()
    {
        SendItem(0);
    }

    public void SendStartMessage()
    {
        SendStart(1);
    }

    public void SendUnStartMessage()
    {
        SendStart(0);
    }

    void SendItem(int itemId)
    {
        if (!HasOpponent())
            return;
        new LogEventRequest_SendItem()
            .Set_target_player_id(_opponentId)
            .Set_item_id(itemId)
            .Send(res => LogError("SendItem", res));
    }

    void SendStart(int isStart)
    {
        if (!HasOpponent())
            return;
        new LogEventRequest_SendStartMessage()
            .Set_target_player_id(_opponentId)
            .Set_is_start(isStart)
            .Send(res => LogError("SendStartMessage", res));
    }

    bool HasOpponent()
    {
        if (string.IsNullOrEmpty(_opponentId))
        {
            Debug.LogError("No opponent for the match lobby");
            return false;
        }
        return true;
    }

    #endregion

    static void LogError(string eventKey, LogEventResponse res)
    {
        if (res.HasErrors)
        {
            Debug.LogError(eventKey + " error: " + res.Errors.JSON);
        }
    }
}
