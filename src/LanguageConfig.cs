/// <summary>
/// Display text for popups and alerts, held as compile-time string constants so every screen shows
/// the same wording. The strings are split into popup titles and contents, then short alert
/// messages. Because they are constants, their text is compiled into each caller, so any change
/// needs the callers rebuilt.
/// </summary>
public static class LanguageConfig
{
    #region popup
    public const string MESSAGE_POPUP_TITLE_NO_INTERNET = "No internet";
    public const string MESSAGE_POPUP_CONTENT_NO_INTERNET = "Please check your internet connection!";
    public const string MESSAGE_POPUP_TITLE_LOGIN_ERROR = "Login error!";
    public const string MESSAGE_POPUP_CONTENT_PERMISSION = "Please active camera access in Settings.";
    public const string MESSAGE_POPUP_CONTENT_LOGIN_ERROR = "Login to server error!";
    public const string MESSAGE_POPUP_CONTENT_FACEBOOK_LOGIN_ERROR = "Login to Facebook error!";
    public const string MESSAGE_POPUP_CONTENT_INTERNET_WEAK = "Weak Internet Connection";
    public const string MESSAGE_POPUP_CONTENT_SEND_ADD_FRIEND_ERROR = "Send friend request error!!";
    public const string MESSAGE_POPUP_CONTENT_OPPONENT_DISCONNECTED = "Opponent has left the conversation";
    public const string MESSAGE_POPUP_TITLE_NOTICE = "Notice";
    public const string MESSAGE_POPUP_TITLE_MESSAGE = "Message";
    /// <summary>
    /// [COIN] is plain text inside the constant and stays literal unless the code that shows the
    /// message replaces it with an amount.
    /// </summary>
    public const string MESSAGE_POPUP_CONTENT_REQUIRE_EDIT_PROFILE = "Need [COIN] coins to edit profile";
    public const string MESSAGE_POPUP_CONTENT_REQUIRE_REQUEST_FRIEND = "You need [COIN] coins to send friend request";
    public const string MESSAGE_POPUP_CONTENT_NOT_ENOUGH_GOLD = "Not enough gold";
    /// <summary>
    /// The color tag is rich-text markup, so the title shows colored only where rich text is
    /// enabled and shows the raw tags elsewhere.
    /// </summary>
    public const string MESSAGE_POPUP_TITLE_WARNING = "<color=#FF0000>Warning !!!</color>";
    public const string MESSAGE_POPUP_TITLE_ERROR = "Something error!!!";
    /// <summary>
    /// Here the amount is written into the text itself rather than left as a token like [COIN], so
    /// the wording must be edited by hand if the amount changes.
    /// </summary>
    public const string MESSAGE_POPUP_CONTENT_SEARCH_PACK = "This pack will use 9 golds for every match found";
    public const string MESSAGE_POPUP_CONTENT_MESSAGE_REPORT = "Your report feedback has been sent! We are taking action.";
    #endregion

    #region alert
    /// <summary>
    /// [FRIEND] is a literal token in the text, the same kind used by the other friend alerts
    /// below.
    /// </summary>
    public const string ALERT_FRIEND_DENY_PHONE_CALL = "[FRIEND] has been deny the phone call.";
    public const string ALERT_SEND_ADD_FRIEND = "Has been sent request friend";
    public const string ALERT_ACCEPTED_FRIEND = "[FRIEND] has been accepted friend.";
    public const string ALERT_INVITE_DISCOVER = "Has been sent discover invitation.";
    public const string ALERT_RECEIVE_ADD_FRIEND = "[FRIEND] sent you a friend request.";
    public const string ALERT_TURN_OFF_FILTER_WHEN_USE_EMOTICON = "When you use emoticon, the filter will be removed.";
    public const string ALERT_NOT_ENOUGH_TO_FINDING = "Not enough gold, switch to both finding.";
    public const string ALERT_NOT_ENOUGH_TO_SEND_GIFT = "Not enough gold to send gift";
    public const string ALERT_SELECT_A_GIFT_TO_SEND = "Select a gift to send";
    #endregion
}
