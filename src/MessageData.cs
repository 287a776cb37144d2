/*
 * Plain data shapes for messaging: an envelope with an id, a type string and a JSON object
 * payload; a chat message record; and a class of message-type string constants.
 */
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class MessageData
{
    public string key_id;
    public string key_type;
    public JObject data;

}

/// <summary>
/// The chat popup keeps only messages whose UserIdChat equals the open contact's id.
/// </summary>
public class ChatFriendData
{
    public string Content;
    public string UserIdChat;
    public string missMatchId;
    /// <summary>
    /// False marks the local user's own message, which the popup draws with its own-message prefab.
    /// </summary>
    public bool IsOther = false;
    public bool Sent = false; //Co gui thanh cong hay khong
    public double TimeToSent = 0;
    /// <summary>
    /// The popup's height step sets this to false on every chat entry it sizes.
    /// </summary>
    public bool IsNewMsg = false;
}


/// <summary>
/// Each constant holds its literal text in whatever casing it was given. Names do not always mirror
/// values; for example, MSG_FRIEND_CALL is "video_call_msg".
/// </summary>
public class MESSAGE_CODE
{
    public const string CHAT_MESSAGE = "chat_message";
    public const string FRIEND_REQUEST = "friendRequestMessage"; //Yeu cau ket ban
    public const string FRIEND_ACCEPT_SUCCESS = "friend_accept_msg";

    public const string MSG_MATCH_READY = "msg_match_ready";
    public const string MSG_MATCH_FOUND = "msg_match_found";
    public const string MSG_MATCH_NOT_FOUND = "msg_match_not_found";
    public const string MSG_VIDEO_CALL = "msg_video_call";
    public const string MSG_FRIEND_CALL = "video_call_msg";
    public const string MSG_DENY_FRIEND_CALL = "deny_video_call_msg";
    public const string MSG_ACCEPT_FRIEND_CALL = "accept_video_call_msg";
    public const string MSG_DENY_ADD_FRIEND = "deny_friend_msg"; //Từ chối yêu cầu kết bạn
    public const string MSG_DISCONNECT_TWILLO = "disconnect_twilio_msg";
    public const string MSG_PLAYER_INFO_CHANGE = "player_info_change";
    public const string MSG_INFO_SCHOOLCHEATER = "info_schoolcheater";

    public const string MSG_CONFIRM_DRAW_DATA = "confirm_draw_data";

    public const string MSG_GAME_INVITE = "msg_game_invite";
    public const string MSG_GAME_RESPONSE = "msg_game_response";

    public const string MSG_LIKE_PLAYER = "msg_like_player";

    public const string MSG_NOTICE_POPUP = "msg_notice_popup";
    public const string MSG_BLUR_SETTING = "blurFaceSetting_msg"; //Blur setting
    public const string MSG_BLUR_PERMISSION = "blurPermision_msg"; //View photo permision

    public const string MSG_ACCEPT_MATCHING = "msg_accept_matching"; //Chap nhan cho ghep cap lai

    public const string MSG_GET_PHOTO = "msg_get_photos";

    public const string SEND_ITEM_MESSAGE = "send_item_msg";

    public const string INVITE_DISCOVER = "invite_discover_msg";

    public const string RECEIVE_GIFT = "receive_gift_msg";
}
