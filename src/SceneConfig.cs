/// <summary>
/// Scene names as string constants, one per scene, so callers share an exact spelling. UPDATE_INFO
/// and WELCOME carry the same text as the PopupConfig constants of the same names, but they are
/// separate values.
/// </summary>
public static class SceneConfig
{
    public const string INIT = "Init";
    public const string LOGIN = "Login";
    public const string UPDATE_INFO = "UpdateInfo";
    public const string HOME = "Home";
    public const string FIND_MATCH = "FindMatch";
    public const string DISCOVER = "Discover";
    public const string NOTIFICATION = "Notification";
    public const string VIDEO_CONNECT = "VideoConnect";
    public const string FACE_DANCE = "FaceDance";
    public const string FACE_DRAW = "FaceDraw";
    public const string CHECK_SERVER = "CheckServer";
    public const string NOSE_DANCE = "NoseDance";
    public const string INIT_FACE_CORE = "InitFaceCore";
    public const string WELCOME = "Welcome";
}
