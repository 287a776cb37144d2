using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine helpers of the rhythm game.
/// </summary>
public static class Supports
{
    public static IEnumerator doSomething(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    /// <summary>
    /// After delay, fades the group in (ascending) or out over duration seconds.
    /// </summary>
    public static IEnumerator canvasAlpha(CanvasGroup group, bool ascending, float duration, float delay)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        float from = ascending ? 0f : 1f;
        float to = ascending ? 1f : 0f;
        float time = 0f;
        while (time < duration)
        {
            group.alpha = Mathf.Lerp(from, to, time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        group.alpha = to;
    }

    /// <summary>
    /// Loads a song clip: a bundled song from StreamingAssets/Song, a user's song from its full
    /// path, a chart song from its URL. The callback gets null when loading fails.
    /// </summary>
    public static IEnumerator LoadClipCoroutine(bool isFromUser, string file, Action<AudioClip> onLoaded, bool isTop10 = false)
    {
        string url;
        if (isTop10)
        {
            url = file;
        }
        else if (isFromUser)
        {
            url = "file://" + file;
        }
        else
        {
            url = "file://" + Application.streamingAssetsPath + "/Song/" + file;
        }

        WWW request = new WWW(url);
        yield return request;
        AudioClip clip = null;
        if (string.IsNullOrEmpty(request.error))
        {
            clip = getExtension(System.IO.Path.GetExtension(url)) == SongExtension.MP3
                ? request.GetAudioClip(false, true, AudioType.MPEG)
                : request.GetAudioClip(false, true, AudioType.OGGVORBIS);
        }
        else
        {
            Debug.LogError(request.error);
        }
        request.Dispose();
        if (onLoaded != null)
        {
            onLoaded(clip);
        }
    }

    /// <summary>
    /// ".mp3" (any case, with or without the dot) is MP3; anything else is taken as OGG.
    /// </summary>
    public static SongExtension getExtension(string extension)
    {
        string name = (extension ?? string.Empty).TrimStart('.');
        return string.Equals(name, "mp3", StringComparison.OrdinalIgnoreCase) ? SongExtension.MP3 : SongExtension.OGG;
    }
}
