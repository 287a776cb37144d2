/// <summary>
/// Popup identifiers as string constants, so callers share one exact spelling per popup. Only the
/// string values matter to anything that compares them.
/// </summary>
public static class PopupConfig
{
    public const string PROFILE = "Profile";
    public const string CALL_DISCOVER = "CallDiscover";
    /// <summary>
    /// This text equals SceneConfig.UPDATE_INFO, but the two are separate constants, so changing
    /// one does not change the other.
    /// </summary>
    public const string UPDATE_INFO = "UpdateInfo";
    public const string EDIT_PROFILE = "EditProfile";
    public const string SHOP = "Shop";
    public const string SEARCH_SETTING = "SearchSetting";
    public const string DAILY_GIFT = "DailyGift";
    public const string CHAT = "Chat";
    public const string HISTORY_FRIEND_REQUEST = "HistoryFriendRequest";
    public const string FIND_MATCH = "FindMatch";
    public const string REPORT = "Report";
    public const string CHAT_FRIEND = "ChatFriend";
    public const string CALL_VIDEO = "CallVideo";
    public const string VIDEO_LOCAL = "VideoLocal";
    public const string GAME_CENTER = "GameCenter";
    public const string PERMISSION = "Permission";
    public const string WELCOME = "Welcome";
    public const string RECEIVE_COIN = "ReceiveCoin";
    public const string BONUS_UPDATE_INFO = "BonusUpdateInfo";
    /// <summary>
    /// The value is spelled "AvatarCaptrure", and any comparison must use exactly this text.
    /// </summary>
    public const string AVATAR_CAPTRURE_POPUP = "AvatarCaptrure";
}
