// Stand-in for Unity's UnityEngine.Video.VideoAudioOutputMode: where a VideoPlayer sends its sound.
namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode
    {
        None = 0,
        AudioSource = 1,
        Direct = 2,
        APIOnly = 3
    }
}
