// Stand-in for Unity's UnityEngine.Video.VideoSource: where a VideoPlayer takes its video from.
namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }
}
