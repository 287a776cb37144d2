// Stand-in for Unity's AudioDataLoadState: where a clip's sound data is in loading.
namespace UnityEngine
{
    public enum AudioDataLoadState
    {
        Unloaded = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3
    }
}
