/*
 * Runs random matchmaking over GameSparks and prepares the Twilio video call for a found opponent.
 * FindQuickMatch sends the search request, and its callback only reports whether the server
 * accepted it. The result comes back later as a script message that OnMesseageListener routes by
 * its ExtCode. A found match fills contactData and the Twilio token and room name before
 * foundOpponent fires. A "not found" reply starts a new search in another region. The other events
 * pass on an opponent's ready and disconnect signals.
 */
using System;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using UnityEngine;
using Newtonsoft.Json;
using GameSparks.Core;
using UnityEngine.Events;

public class FindMatchManager : BaseMananger
{
    /// <summary>
    /// Single shared instance; FriendManager reaches HandleVideoCall through it.
    /// </summary>
    public static readonly FindMatchManager Instance = new FindMatchManager();

    /// <summary>
    /// Opponent from the latest msg_match_found; it stays set until the next match replaces it.
    /// </summary>
    public ContactData contactData;
    Coroutine findmatch_Corotine = null;
    /// <summary>
    /// Token and room name are written only by HandleMatch; HandleVideoCall reads its own copies
    /// from the message and does not touch these properties.
    /// </summary>
    public string TwilioAccessToken { get; private set; }
    public string TwilioRoomName { get; private set; }

    public FoundOpponent foundOpponent = new FoundOpponent();
    public UnityEvent acceptVideoCallWithFriend = new UnityEvent();
    public UnityEvent OpponentDisconnectHandler = new UnityEvent();
    public UnityEvent OpponentReadyHander = new UnityEvent();

    /// <summary>
    /// Messages that carry errors and unknown ExtCodes are dropped without any event being raised.
    /// </summary>
    protected override void OnMesseageListener(ScriptMessage msg)
    {
        base.OnMesseageListener(msg);
        if (!msg.HasErrors)
        {
            switch (msg.ExtCode)
            {
                case "msg_match_found":
                    HandleMatch(msg);
                    break;
                case "msg_match_not_found":
                    HandleMatchNotFound(msg);
                    break;
                case "msg_accept_matching":
                    OpponentReadyHander.Invoke();
                    break;
                case "disconnect_twilio_msg":
                    OpponentDisconnectHandler.Invoke();
                    break;
            }
        }
    }

    /// <summary>
    /// The region enum is sent as its int value, and face blur defaults to 1 when nothing is saved.
    /// The callback gets true when the request itself had no errors.
    /// </summary>
    public void FindQuickMatch(RegionType type = RegionType.SameCountry, Action<bool> callback=null)
    {

        new LogEventRequest_findQuickMatch()
            .Set_genderToFind(Model.Instance.SearchGender)
            .Set_region((int)type)
            .Set_faceSetting(DataManager.GetInt(SaveTag.CHECK_BLUR_FACE, 1))
            .Send(rs =>
            {
                if (rs.HasErrors)
                {
                    Debug.LogError("find match error:" + rs.Errors.JSON);
                }
                else
                {
                    Debug.Log("------>finding player... : " + Model.Instance.SearchGender);
                }

                if (callback != null)
                {
                    callback(!rs.HasErrors);
                }
            });
    }



    /// <summary>
    /// Keeps the search going by switching region. A "code" equal to "SameCountry" retries
    /// globally; any other code, including a null one, retries SameCountry. The retry passes no
    /// callback.
    /// </summary>
    private void HandleMatchNotFound(ScriptMessage msg)
    {
        var region = msg.Data.GetString("code");
        var findType = RegionType.SameCountry;

        if (region == RegionType.SameCountry.ToString())
            findType = RegionType.Global;

        FindQuickMatch(findType);
    }

    private void HandleMatch(ScriptMessage msg)
    {
        Debug.Log("HandleMatch start");

        // Every field comes from the "OpponentInfo" object. A missing int or number key makes
        // .Value throw before any event fires.
        var contact = new ContactData();
        contact.id = msg.Data.GetGSData("OpponentInfo").GetString("playerId");
        contact.name = msg.Data.GetGSData("OpponentInfo").GetString("displayName");
        contact.avatarURL = msg.Data.GetGSData("OpponentInfo").GetString("avatar_url");
        contact.countryCode = msg.Data.GetGSData("OpponentInfo").GetString("country");
        contact.faceSetting = (int)msg.Data.GetGSData("OpponentInfo").GetNumber("faceSetting").Value;
        contact.like = msg.Data.GetGSData("OpponentInfo").GetInt("like").Value;
        contact.age = msg.Data.GetGSData("OpponentInfo").GetInt("age").Value;
        // Limits gender to 0 or 1, so a sent 5 becomes 1 and -1 becomes 0.
        contact.gender = Mathf.Clamp(msg.Data.GetGSData("OpponentInfo").GetInt("gender").Value, 0, 1);
        // Slot 0 holds the main avatar, followed by the gallery. Two gallery URLs give an array of
        // 3: avatar, gallery[0], gallery[1].
        contact.avatarMiniURL = new string[msg.Data.GetGSData("OpponentInfo").GetStringList("gallery").Count + 1];
        contact.avatarMiniURL[0] = contact.avatarURL;
        contact.about= msg.Data.GetGSData("OpponentInfo").GetString("about");
        

        for (int i = 0; i < msg.Data.GetGSData("OpponentInfo").GetStringList("gallery").Count; i++)
        {
            contact.avatarMiniURL[i+1] = msg.Data.GetGSData("OpponentInfo").GetStringList("gallery")[i];
        }

        GSData VideoRoomInfo = msg.Data.GetGSData("VideoRoomInfo");
        TwilioAccessToken = VideoRoomInfo.GetString("videoRoomToken");
        TwilioRoomName = VideoRoomInfo.GetString("videoRoomName");

        // contactData and the Twilio fields are set before foundOpponent fires, so listeners can
        // read them.
        this.contactData = contact;
        foundOpponent?.Invoke(contact);
        
        Debug.Log("HandleMatch end");
    }

    public void HandleVideoCall(ScriptMessage msg)
    {
        var videoRoomInfo = msg.Data.GetGSData("VideoRoomInfo");
        var twilioAccessToken = videoRoomInfo.GetString("videoRoomToken");
        var roomName = videoRoomInfo.GetString("videoRoomName");
        // The local video track is set up before connecting to the room named in the message.
        // After that, acceptVideoCallWithFriend fires.
        SingletonComponent<TwilioController>.Instance.SetupLocalVideoTrack();
        SingletonComponent<TwilioController>.Instance.ConnectToTwilio(twilioAccessToken, roomName);
        acceptVideoCallWithFriend?.Invoke();
    }

    public void SendAcceptMatching(string targetId)
    {
        new LogEventRequest_acceptMatchingRequest()
            .Set_target_id(targetId)
            .Send(rs =>
            {
                if (rs.HasErrors)
                {
                    // Logs the HasErrors flag, which is always true here, not the error details.
                    Debug.LogError("Send accept matching error " + rs.HasErrors);
                }
            });
    }

    /// <summary>
    /// The callback runs only when the disconnect request succeeds. On failure nothing is called.
    /// </summary>
    public void SendDisconnect(string targetId, UnityAction callback = null)
    {
        var request = new LogEventRequest_sendDisconnect();
        request.Set_targetId(targetId);
        request.Send(msg =>
        {
            if (!msg.HasErrors)
            {
                callback?.Invoke();
            }
        });
    }
}
