// Stand-in for Unity's UnityEngine.Video.VideoAudioOutputMode: where a VideoPlayer sends its sound.
namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode
    {
        AudioSource = 1,
        Direct = 2
    }
}
