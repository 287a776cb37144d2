using System;
using System.Collections.Generic;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Singleton for chat. Friend and discover chats go into the local chat log with an unread count
/// per player; the players chatted with are kept in ChatUsers. During a video call, messages with
/// the partner go to the call's mini chat (Chats) instead. Chat arrives as the chat_message
/// script message, through ScriptMessage.Listener like the other managers' messages.
/// </summary>
public class MessageManager : BaseMananger
{
    private const string CHAT_USERS_KEY = "CHAT_USERS";
    private const string UNREAD_KEY = "CHAT_UNREAD";

    public static readonly MessageManager Instance = new MessageManager();

    private List<string> _chatUsers = new List<string>();
    private Dictionary<string, int> _unreads = new Dictionary<string, int>();
    private List<ChatFriendData> _chats = new List<ChatFriendData>();

    /// <summary>
    /// A message from a player outside the call, after it was logged and counted as unread.
    /// </summary>
    public ReceiverMessageChat receiverMessageChat = new ReceiverMessageChat();
    /// <summary>
    /// A message from the video call partner, after it was added to Chats.
    /// </summary>
    public ReceiverMessageChat receiverMessageOnConnectChat = new ReceiverMessageChat();
    public UnityEvent UpdateUnreadHandler = new UnityEvent();

    /// <summary>
    /// Players with a chat, most recent conversation first.
    /// </summary>
    public List<string> ChatUsers
    {
        get { return _chatUsers; }
    }

    /// <summary>
    /// The current video call's messages, oldest first.
    /// </summary>
    public List<ChatFriendData> Chats
    {
        get { return _chats; }
    }

    public MessageManager()
    {
        LoadLocal();
    }

    public override void InitData()
    {
        base.InitData();
        LoadLocal();
        ChatLogSystem.Instance.ConnectDatabase();
    }

    public override void ResetData()
    {
        base.ResetData();
        _chatUsers.Clear();
        _unreads.Clear();
        _chats.Clear();
    }

    private void LoadLocal()
    {
        _chatUsers = JsonConvert.DeserializeObject<List<string>>(StorageManager.LoadString(CHAT_USERS_KEY, "[]"));
        _unreads = JsonConvert.DeserializeObject<Dictionary<string, int>>(StorageManager.LoadString(UNREAD_KEY, "{}"));
    }

    private void SaveChatUsers()
    {
        StorageManager.Save(CHAT_USERS_KEY, JsonConvert.SerializeObject(_chatUsers));
    }

    private void SaveUnreads()
    {
        StorageManager.Save(UNREAD_KEY, JsonConvert.SerializeObject(_unreads));
    }

    protected override void OnMessage(string key, ScriptMessage message)
    {
        base.OnMessage(key, message);
        switch (key)
        {
            case "chat_message":
                HandleChatMessage(message);
                break;
        }
    }

    private void HandleChatMessage(ScriptMessage message)
    {
        if (message.Data == null)
        {
            return;
        }

        string senderId = message.Data.GetString("player_id");
        string content = message.Data.GetString("message");
        if (string.IsNullOrEmpty(senderId) || content == null)
        {
            return;
        }

        var data = new ChatFriendData();
        data.UserIdChat = senderId;
        data.Content = content;
        data.IsOther = true;
        data.IsNewMsg = true;

        var call = VideoQuickMatchManager.Instance;
        if (call.InCall && call.Contact != null && call.Contact.id == senderId)
        {
            data.Name = call.Contact.name;
            data.AvatarUrl = call.Contact.avatarURL;
            _chats.Add(data);
            receiverMessageOnConnectChat.Invoke(data);
            return;
        }

        ChatLogSystem.Instance.InsertData(senderId, content, true);
        AddChatUser(senderId, true);
        _unreads[senderId] = GetUnread(senderId) + 1;
        SaveUnreads();
        FriendManager.Instance.SortFriend(senderId);
        UpdateUnreadHandler.Invoke();

        // The banner shows the sender's name and picture, so the contact is looked up first.
        ContactStorage.Instance.GetContact(senderId, contact =>
        {
            if (contact != null)
            {
                data.Name = contact.name;
                data.AvatarUrl = contact.avatarURL;
            }
            receiverMessageChat.Invoke(data);
        });
    }

    #region Chat users

    /// <summary>
    /// Adds the player (once). toFront puts the chat first, as for a new message; otherwise a new
    /// player goes last and a known one keeps its place.
    /// </summary>
    public void AddChatUser(string playerId, bool toFront)
    {
        if (string.IsNullOrEmpty(playerId))
        {
            return;
        }

        int index = _chatUsers.IndexOf(playerId);
        if (index == -1)
        {
            if (toFront)
            {
                _chatUsers.Insert(0, playerId);
            }
            else
            {
                _chatUsers.Add(playerId);
            }
        }
        else if (toFront && index > 0)
        {
            _chatUsers.RemoveAt(index);
            _chatUsers.Insert(0, playerId);
        }
        else
        {
            return;
        }

        SaveChatUsers();
    }

    /// <summary>
    /// Drops the chat and its unread count; the log stays.
    /// </summary>
    public void RemoveChatUser(string playerId)
    {
        if (string.IsNullOrEmpty(playerId))
        {
            return;
        }

        if (_chatUsers.Remove(playerId))
        {
            SaveChatUsers();
        }

        if (_unreads.Remove(playerId))
        {
            SaveUnreads();
            UpdateUnreadHandler.Invoke();
        }
    }

    #endregion

    #region Unread

    public int GetUnread(string playerId)
    {
        int count;
        if (playerId != null && _unreads.TryGetValue(playerId, out count))
        {
            return count;
        }

        return 0;
    }

    public bool HasUnread()
    {
        foreach (var pair in _unreads)
        {
            if (pair.Value > 0)
            {
                return true;
            }
        }

        return false;
    }

    public void ResetUnread(string playerId)
    {
        if (GetUnread(playerId) == 0)
        {
            return;
        }

        _unreads.Remove(playerId);
        SaveUnreads();
        UpdateUnreadHandler.Invoke();
    }

    #endregion

    #region Send

    /// <summary>
    /// Logs the message as sent by this player, then sends it.
    /// </summary>
    public void RequestSendChat(ChatFriendData data, Action<LogEventResponse> callback)
    {
        string playerId = data.UserIdChat;
        ChatLogSystem.Instance.InsertData(playerId, data.Content, false);
        AddChatUser(playerId, true);
        SendChat(playerId, data.Content, res =>
        {
            if (!res.HasErrors)
            {
                FriendManager.Instance.SortFriend(playerId);
            }

            if (callback != null)
            {
                callback(res);
            }
        });
    }

    /// <summary>
    /// Sends to the video call partner; the message joins Chats once the server took it.
    /// </summary>
    public void SendChatOnConnect(string content, Action<LogEventResponse> callback)
    {
        ContactData partner = VideoQuickMatchManager.Instance.Contact;
        if (partner == null)
        {
            Debug.LogError("SendChatOnConnect: no video call partner");
            return;
        }

        SendChat(partner.id, content, res =>
        {
            if (!res.HasErrors)
            {
                var data = new ChatFriendData();
                data.UserIdChat = partner.id;
                data.Content = content;
                data.IsOther = false;
                _chats.Add(data);
            }

            if (callback != null)
            {
                callback(res);
            }
        });
    }

    /// <summary>
    /// A message sent with a discover invite: it starts the chat with that player.
    /// </summary>
    public void SetLocalMessage(string playerId, string message)
    {
        ChatLogSystem.Instance.InsertData(playerId, message, false);
        AddChatUser(playerId, true);
    }

    /// <summary>
    /// A new video call starts with an empty mini chat.
    /// </summary>
    public void ResetChatOnConnect()
    {
        _chats.Clear();
    }

    private void SendChat(string playerId, string message, Action<LogEventResponse> callback)
    {
        new LogEventRequest_sendChatMessage()
            .Set_player_id(playerId)
            .Set_message(message)
            .Set_lastMsgTime(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
            .Send(res =>
            {
                if (res.HasErrors)
                {
                    Debug.LogError("sendChatMessage error: " + res.Errors.JSON);
                }

                callback(res);
            });
    }

    #endregion

    /// <summary>
    /// Translates into the given region's language (the player's country code). The callback gets
    /// null when the server could not translate.
    /// </summary>
    public void Translate(string content, string region, Action<string> callback)
    {
        new LogEventRequest_TranslateText()
            .Set_query(content)
            .Set_target(region)
            .Send(res =>
            {
                string translated = null;
                if (res.HasErrors)
                {
                    Debug.LogError("TranslateText error: " + res.Errors.JSON);
                }
                else if (res.ScriptData != null)
                {
                    translated = res.ScriptData.GetString("translatedText");
                }

                if (callback != null)
                {
                    callback(translated);
                }
            });
    }
}
