// Stand-in for Unity's UnityEngine plain enums and constants that the code uses only as values:
// TextAnchor, TextureFormat, RenderTextureFormat, RenderTextureReadWrite, SpriteMeshType,
// RuntimePlatform, SystemLanguage, SleepTimeout, AudioType. Numeric values are Unity's.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleLeft = 3,
        LowerCenter = 7
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum RenderTextureFormat
    {
        Default = 7,
        ARGBFloat = 11
    }

    public enum RenderTextureReadWrite
    {
        Linear = 1
    }

    public enum SpriteMeshType
    {
        FullRect = 0,
        Tight = 1
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        Korean = 23,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    // Values for Screen.sleepTimeout.
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum AudioType
    {
        UNKNOWN = 0,
        MPEG = 13,
        OGGVORBIS = 14
    }
}
