/// <summary>
/// Storage key strings, gathered as constants so reads and writes use the same text. The string
/// value, not the constant name, is what identifies each entry, so changing a value stops it
/// matching anything recorded under the old text.
/// </summary>
public static class StorageConfig
{
    public const string LOGIN_TYPE = "ModelLoginType";
    public const string MODEL_LOGIN_FACEBOOK = "ModelLoginFacebook";
    public const string MODEL_LOGGED = "ModelLogged";
    /// <summary>
    /// The key text, "turorial_find", differs from the constant name, and anything matching on it
    /// must use this exact spelling.
    /// </summary>
    public const string MODEL_TUTORIAL = "turorial_find";
    public const string SEARCH_GENDER = "SEARCH_GENDER";
    public const string TUTORIAL_HISTORY = "TUTORIAL_HISTORY";
    /// <summary>
    /// The value "IS_BUY_TRUE" also differs from the name USER_BUY.
    /// </summary>
    public const string USER_BUY = "IS_BUY_TRUE";
    public const string FIRST_LAUNCH = "FIRST_LAUNCH";
    public const string REPLAY_VIDEO = "REPLAY_VIDEO";
    public const string BLUR_SETTING = "BLUR_SETTING";
    public const string HISTORY_KEY = "Friend_History";
    public const string FIRST_REQUEST_CAMERA = "FIRST_REQUEST_CAMERA";
    public const string FIRST_REQUEST_MICRO = "FIRST_REQUEST_MICRO";
    public const string FIRST_REQUEST_NOTI = "FIRST_REQUEST_NOTI";
    public const string FIRST_REQUEST_STORAGE = "FIRST_REQUEST_STORAGE";
    public const string ALLOW_PLAY_GAME = "ALLOW_PLAY_GAME";
    public const string DATA_FILTER = "DATA_FILTER";

    public const string DATA_UNLOCK_FILTER = "DATA_UNLOCK_FILTER";
    public const string INVITE_DISCOVER = "INVITE_DISCOVER";
    public const string TIME_FREE_INVITE_DISCOVER = "TIME_FREE_INVITE_DISCOVER";
    public const string COUNT_TIME_FREE_INVITE_DISCOVER = "COUNT_TIME_FREE_INVITE_DISCOVER";
}
