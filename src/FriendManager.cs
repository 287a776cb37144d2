/*
 * Tracks the friend list, incoming and sent friend requests, and a history of recently met
 * contacts, all kept in sync with GameSparks. InitData loads the saved history and requests the
 * friend-request and friend lists. Each server answer replaces the matching list and raises an
 * update event. OnMesseageListener turns server push messages into changes to these lists and into
 * UnityEvents for the UI. It also hands video-call acceptance to FindMatchManager. Only the ids of
 * history entries are saved to local storage; the full contacts are fetched again from the server
 * on load.
 */
using System;
using System.Collections.Generic;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using UnityEngine;
using Newtonsoft.Json;
using GameSparks.Core;
using UnityEngine.Events;

/// <summary>
/// UnityEvent carrying one contact. It is used for accept, request and denied-call notifications.
/// </summary>
public class ReceiverContactChat : UnityEvent<ContactData> { }
public class DenyAddFriendEvent : UnityEvent<string> { }

public class FriendManager : BaseMananger
{
    public static readonly FriendManager Instance = new FriendManager();
    /// <summary>
    /// Storage key for the JSON array of history contact ids.
    /// </summary>
    private const string HISTORY_KEY = "Friend_History";
    /// <summary>
    /// Largest number of entries SaveRecordHistory keeps in listDataHistory.
    /// </summary>
    private const int HISTORY_LIMIT = 20;
    private const int DATA_LIMIT = 30;

    public List<ContactData> listDataHistory = new List<ContactData>();
    public List<string> friends = new List<string>();
    public List<string> friendRequest = new List<string>();
    /// <summary>
    /// Ids of players this client has sent requests to. They are added when a request succeeds and
    /// removed on accept or deny messages, and they live only in memory.
    /// </summary>
    private List<string> sendRequests = new List<string>();

    public UnityEvent UpdateFriendHandler = new UnityEvent();
    public UnityEvent updateHistory = new UnityEvent();
    public UnityEvent UpdateRequestFriendHandler = new UnityEvent();
    public ReceiverContactChat receiverFriendAccept = new ReceiverContactChat();

    public DenyAddFriendEvent denyAddFriendHandler = new DenyAddFriendEvent();

    public ReceiverContactChat receiverFriendRequest = new ReceiverContactChat();

    public ReceiverContactChat denyFriendCall = new ReceiverContactChat();

    /// <summary>
    /// Raised for an incoming friend call with the caller and its limit flag.
    /// </summary>
    public event Action<ContactData,bool> receiverFriendCallHandler;

    /// <summary>
    /// Serializes only the ids, in list order, so LoadHistory must fetch each contact again.
    /// </summary>
    private void SaveHistoryLocal()
    {
        var list = new List<string>();
        for (int i = 0; i < listDataHistory.Count; i++)
        {
            list.Add(listDataHistory[i].id);
        }

        StorageManager.Save(HISTORY_KEY, JsonConvert.SerializeObject(list));
    }

    /// <summary>
    /// The three loads are async and independent, so their results may arrive in any order.
    /// </summary>
    public override void InitData()
    {
        base.InitData();
        LoadHistory();
        GetFriendRequest();
        GetFriends();
    }

    /// <summary>
    /// Each saved id starts its own player-info request, and the contact is appended when its
    /// answer arrives. The list fills over time in response order, and ids whose lookup fails are
    /// left out. Nothing is raised once loading ends.
    /// </summary>
    private void LoadHistory()
    {
        var histories = JsonConvert.DeserializeObject<List<string>>(StorageManager.LoadString(HISTORY_KEY, "[]"));

        listDataHistory.Clear();
        foreach (var history in histories)
        {
            GetContact(history, contact => { if (contact != null) listDataHistory.Add(contact); });
        }
    }

    /// <summary>
    /// sendRequests is not cleared here.
    /// </summary>
    public override void ResetData()
    {
        base.ResetData();
        listDataHistory.Clear();
        friends.Clear();
        friendRequest.Clear();
    }

    public bool HasFriendRequest()
    {
        return friendRequest.Count > 0;
    }

    public void SendCallVideo(string id, bool _isLimit, Action<bool> callback = null)
    {
        var request = new LogEventRequest_videoCallPlayer();
        // The limit flag is sent as 1 or 0.
        request.Set_targetId(id).Set_is_limit(_isLimit ? 1 : 0);
        request.Send(res =>
        {
            if (res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
                callback?.Invoke(false);
                return;
            }

            Debug.Log("SendCallVideo success");
            callback?.Invoke(true);
        });
    }

    protected override void OnMesseageListener(ScriptMessage msg)
    {
        base.OnMesseageListener(msg);
        // Null messages or ExtCodes are logged and ignored before the errors check.
        if (msg == null || msg.ExtCode == null)
        {
            Debug.LogError("Something wrong !!! GameSpark Message NULL ...");
            return;
        }

        if (msg.HasErrors)
        {
            return;
        }

        switch (msg.ExtCode)
        {
            case "friendRequestMessage":
                HandleMessageFriendRequest(msg);
                break;
            case "deny_friend_msg":
                HandlerDenyAddFriendMessage(msg);
                break;
            case "friend_accept_msg":
                HandleMessageFriendAcceptSuccess(msg);
                break;
            // Both this ExtCode and "accept_video_call_msg" start the video connection through
            // FindMatchManager.
            case "msg_video_call":
                FindMatchManager.Instance.HandleVideoCall(msg);
                break;
            case "video_call_msg":
                HandleFriendCall(msg);
                break;
            case "deny_video_call_msg":
                Instance.HandleDenyFriendCall(msg);
                break;
            case "accept_video_call_msg":
                FindMatchManager.Instance.HandleVideoCall(msg);
                break;
        }
    }

    public bool HasSendRequest(string id)
    {
        return sendRequests.Contains(id);
    }

    /// <summary>
    /// On success the friend list is rebuilt from "friendList". Each id is also registered as a
    /// chat user. On error the list, the callback and UpdateFriendHandler are left alone.
    /// </summary>
    public void GetFriends(Action<LogEventResponse> callback = null)
    {
        var request = new LogEventRequest_getPlayerFriends();
        request.Send(res =>
        {
            if (!res.HasErrors)
            {
                Debug.Log("getContactServer Success !!!");
                friends.Clear();
                var gsData = res.ScriptData.GetGSDataList("friendList");
                if (gsData != null)
                {
                    for (int i = 0; i < gsData.Count; i++)
                    {
                        var data = gsData[i];
                        IDictionary<string, object> parsedJSON = (IDictionary<string, object>)GSJson.From(data.JSON);
                        string id = parsedJSON["id"].ToString();

                        friends.Add(id);
                        MessageManager.Instance.AddChatUser(id, false);
                        // Friends with unread messages move to the front as they are read. With a,
                        // b, c where only b has unread messages, the list goes [a], then [b, a],
                        // then [b, a, c].
                        if (MessageManager.Instance.GetUnread(id) > 0)
                        {
                            var idx = friends.IndexOf(id);
                            if (idx != -1)
                            {
                                friends.RemoveAt(idx);
                                friends.Insert(0, id);
                            }
                        }
                    }
                }

                callback?.Invoke(res);
                UpdateFriendHandler?.Invoke();
            }
        });
    }

    /// <summary>
    /// Gives null to the callback when the request fails; otherwise it gives a contact with id,
    /// name, avatar and country.
    /// </summary>
    private void GetContact(string id, Action<ContactData> callback)
    {
        var request = new LogEventRequest_getPlayerInfo();
        request.Set_target_id(id);
        request.Send(res =>
        {
            if (res.HasErrors)
            {
                callback?.Invoke(null);
                return;
            }

            var contact = BuildContactData(res.ScriptData);
            callback?.Invoke(contact);
        });
    }


    ContactData BuildContactData(GSData data)
    {
        var contact = new ContactData
        {
            id = data.GetString("id"),
            name = data.GetString("displayName"),
            avatarURL = data.GetString("avatarURL"),
            countryCode = data.GetString("country")
        };
        return contact;
    }

    /// <summary>
    /// "lastMsgTime" is read as milliseconds and divided by 1000 before conversion. For example,
    /// 1500000000000 becomes 1500000000 seconds.
    /// </summary>
    ContactData BuildFriendData(IDictionary<string, object> parsedJSON)
    {
        var contact = new ContactData();
        contact.id = parsedJSON["id"].ToString();
        contact.name = parsedJSON["displayName"].ToString();
        contact.avatarURL = parsedJSON["avatarURL"].ToString();
        contact.countryCode = parsedJSON["country"].ToString();
        long ltime = long.Parse(parsedJSON["lastMsgTime"].ToString());
        contact.lastTime = Utilities.TimeStampToDateTime(ltime / 1000);
        return contact;
    }


    /// <summary>
    /// Adding only when the id is new keeps duplicates out of friends. The sender is also cleared
    /// from the sent and received request lists and from discover invites, then stored through
    /// FileOperations. receiverFriendAccept fires even when the player was already a friend.
    /// </summary>
    void HandleMessageFriendAcceptSuccess(ScriptMessage msg)
    {
        Debug.Log("HandleMessageFriendAcceptSuccess");
        var data = new ContactData();
        data.id = msg.Data.GetString("id");
        data.name = msg.Data.GetString("displayName");
        data.avatarURL = msg.Data.GetString("avatarURL");
        data.countryCode = msg.Data.GetString("country");
        data.like = msg.Data.GetInt("like").Value;

        if (!friends.Contains(data.id))
        {
            friends.Insert(0, data.id);
            MessageManager.Instance.AddChatUser(data.id, false);
            sendRequests.Remove(data.id);
            friendRequest.Remove(data.id);
            DiscoverManager.Instance.RemoveDiscoverInvite(data.id);
            UpdateRequestFriendHandler?.Invoke();
            SingletonMono<FileOperations>.Instance.SaveGameFileJson(data);
            updateHistory?.Invoke();
        }

        receiverFriendAccept?.Invoke(data);
    }

    void RemoveContact(List<ContactData> list, string id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id == id)
            {
                list.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// A new contact goes to the front. If that makes 21 entries, the oldest (last) one is dropped,
    /// so the limit stays at 20. A contact already present keeps its position. The ids are saved in
    /// every case.
    /// </summary>
    public void SaveRecordHistory(ContactData contact)
    {
        if (FindContact(contact.id, listDataHistory) == null)
        {
            listDataHistory.Insert(0, contact);
            if (listDataHistory.Count > HISTORY_LIMIT)
            {
                listDataHistory.RemoveAt(listDataHistory.Count - 1);
            }
        }

        Debug.Log("save record history id: " + contact.id);
        SaveHistoryLocal();
    }

    ContactData FindContact(ContactData data, List<ContactData> list)
    {
        foreach (var c in list)
        {
            if (c.id == data.id)
            {
                return c;
            }
        }

        return null;
    }

    /// <summary>
    /// Matches by id and returns the first hit, or null.
    /// </summary>
    ContactData FindContact(string id, List<ContactData> list)
    {
        foreach (var c in list)
        {
            if (c.id == id)
            {
                return c;
            }
        }

        return null;
    }

    #region Messages

    /// <summary>
    /// Repeated requests from the same sender are ignored. Both events fire only for a newly seen
    /// id.
    /// </summary>
    void HandleMessageFriendRequest(ScriptMessage msg)
    {
        var data = new ContactData();
        data.id = msg.Data.GetString("senderId");
        data.name = msg.Data.GetString("displayName");
        data.avatarURL = msg.Data.GetString("avatarURL");

        if (!friendRequest.Contains(data.id))
        {
            friendRequest.Add(data.id);
            receiverFriendRequest?.Invoke(data);
            UpdateRequestFriendHandler?.Invoke();
        }
    }

    /// <summary>
    /// Removes the pending sent request, then notifies listeners with the denying player's id.
    /// </summary>
    void HandlerDenyAddFriendMessage(ScriptMessage msg)
    {
        var id = msg.Data.GetString("id");
        sendRequests.Remove(id);
        denyAddFriendHandler?.Invoke(id);
    }

    public void HandleFriendCall(ScriptMessage msg)
    {
        Debug.Log("HandleFriendCall");
        var data = new ContactData();
        data.id = msg.Data.GetString("id");
        data.name = msg.Data.GetString("displayName");
        data.avatarURL = msg.Data.GetString("avatarURL");
        data.countryCode = msg.Data.GetString("country");
        data.like = msg.Data.GetInt("like").Value;
        // Only the value 1 counts as limited; any other number gives false.
        var isLimit = msg.Data.GetInt("isLimit").Value;
        receiverFriendCallHandler?.Invoke(data,(isLimit == 1) ? true : false);
    }

    public void HandleDenyFriendCall(ScriptMessage msg)
    {
        Debug.Log("HandleDenyFriendCall");
        var data = new ContactData();
        data.id = msg.Data.GetString("id");
        data.name = msg.Data.GetString("displayName");
        data.avatarURL = msg.Data.GetString("avatarURL");
        denyFriendCall?.Invoke(data);
    }

    #endregion

    /// <summary>
    /// Moves an existing friend to the front and raises UpdateFriendHandler. Unknown ids change
    /// nothing and raise nothing.
    /// </summary>
    public void SortFriend(string playerId)
    {
        var idx = friends.IndexOf(playerId);
        if (idx != -1)
        {
            friends.RemoveAt(idx);
            friends.Insert(0, playerId);
            UpdateFriendHandler?.Invoke();
        }
    }

    /// <summary>
    /// The callback runs on success and failure alike. The id is recorded as sent only on success,
    /// and never twice.
    /// </summary>
    public void SendRequestFriendHistory(string playerId, Action<LogEventResponse> callback = null)
    {
        var request = new LogEventRequest_friendRequestHistory();
        request.Set_player_id(playerId);
        request.Send(res =>
        {
            if (res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
            }
            else
            {
                Debug.Log("SendRequestFriend Success id: " + playerId);
                if (!sendRequests.Contains(playerId))
                    sendRequests.Add(playerId);
            }

            callback?.Invoke(res);
        });
    }

    public bool IsFriend(ContactData contact)
    {
        return contact != null ? IsFriend(contact.id) : false;
    }

    public bool IsFriend(string id)
    {
        return friends.Contains(id);
    }


    /// <summary>
    /// On success the contact is stored through FileOperations and marked as sent. There is no
    /// callback.
    /// </summary>
    public void SendRequestFriendInMatch(ContactData data)
    {
        var request = new LogEventRequest_friendRequestInMatch();
        request.Set_player_id(data.id);
        request.Send(res =>
        {
            if (res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
            }
            else
            {
                Debug.Log("SendRequestFriend Success id: " + data.id);
                SingletonMono<FileOperations>.Instance.SaveGameFileJson(data);
                if (!sendRequests.Contains(data.id))
                    sendRequests.Add(data.id);
            }
        });
    }

    /// <summary>
    /// Only removes the pending request. The new friend reaches friends later through the
    /// friend_accept_msg push or GetFriends.
    /// </summary>
    public void AcceptFriend(string id)
    {
        var request = new LogEventRequest_acceptFriendRequest();
        request.Set_player_id(id);
        request.Send(res =>
        {
            if (!res.HasErrors)
            {
                if (friendRequest.Contains(id))
                {
                    friendRequest.Remove(id);
                    UpdateRequestFriendHandler?.Invoke();
                }

                Debug.Log("AcceptFriend Success !!!");
            }
        });
    }

    /// <summary>
    /// On success the request is dropped and the player's chat entry removed. This happens only if
    /// the id was still pending.
    /// </summary>
    public void DenyFriendRequest(string id)
    {
        var request = new LogEventRequest_denyFriendrequest();
        request.Set_targetId(id);
        request.Send(res =>
        {
            if (!res.HasErrors)
            {
                if (friendRequest.Contains(id))
                {
                    friendRequest.Remove(id);
                    MessageManager.Instance.RemoveChatUser(id);
                    UpdateRequestFriendHandler?.Invoke();

                    Debug.Log("DenyFriendRequest Success !!!");
                }
            }
        });
    }

    ContactData getContactItem(IDictionary<string, object> parsedJSON)
    {
        var contact = new ContactData();
        contact.id = parsedJSON["id"].ToString();
        contact.name = parsedJSON["displayName"].ToString();
        contact.avatarURL = parsedJSON["avatarURL"].ToString();
        return contact;
    }

    /// <summary>
    /// On success the whole request list is replaced from "friendList" and listeners are notified.
    /// On failure the list is left as it was.
    /// </summary>
    public void GetFriendRequest()
    {
        var request = new LogEventRequest_getRequestFriendList();
        request.Send(res =>
        {
            if (!res.HasErrors)
            {
                friendRequest.Clear();
                var gsData = res.ScriptData.GetGSDataList("friendList");
                if (gsData != null)
                {
                    for (int i = 0; i < gsData.Count; i++)
                    {
                        IDictionary<string, object> parsedJSON = (IDictionary<string, object>)GSJson.From(gsData[i].JSON);
                        string id = parsedJSON["id"].ToString();
                        friendRequest.Add(id);
                    }
                }

                UpdateRequestFriendHandler?.Invoke();
            }
        });
    }
}
