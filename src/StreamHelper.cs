using UnityEngine;

/// <summary>
/// Where the bundled songs live: the Song folder of StreamingAssets, the folder
/// Supports.LoadClipCoroutine reads bundled songs from.
/// </summary>
public static class StreamHelper
{
    public static string PathMusicAssets
    {
        get { return Application.streamingAssetsPath + "/Song/"; }
    }
}
