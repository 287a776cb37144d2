using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Downloads what the loading scene needs from the server: the list of chart songs and filter
/// sets (JSON at dataUrl), then each song's artwork and audio and each set's icon. Every item is
/// handed over as it arrives, each phase reports its completion (SongData, ArtWork, Filter), and
/// OnActionDownloadFinish ends the run. A failed download leaves that item empty; without a list
/// the lists stay empty.
/// </summary>
public class AssetsDownloader : MonoBehaviour
{
    public string dataUrl;

    public Action<FilterData, Texture2D> OnActionGetFilter;
    public Action<SongData, Texture2D> OnActionGetArtWork;
    public Action<SongData, AudioClip> OnActionGetSongData;
    public Action<DOWNLOADER_TYPE> OnActionCompleteDownload;
    public Action OnActionDownloadFinish;

    [HideInInspector]
    public JsonDataFromServer jsonDataFromServer = new JsonDataFromServer();

    private void Start()
    {
        StartCoroutine(Download());
    }

    private IEnumerator Download()
    {
        if (!string.IsNullOrEmpty(dataUrl))
        {
            WWW list = new WWW(dataUrl);
            yield return list;
            if (string.IsNullOrEmpty(list.error))
            {
                jsonDataFromServer = JsonConvert.DeserializeObject<JsonDataFromServer>(list.text) ?? new JsonDataFromServer();
            }
            else
            {
                Debug.LogError("AssetsDownloader: " + list.error);
            }
            list.Dispose();
        }
        JsonDataFromServer.ScriptDataFromServer data = jsonDataFromServer.scriptData;

        foreach (SongData song in data.song_list)
        {
            Texture2D artwork = null;
            yield return DownloadTexture(song.artwork_url, texture => artwork = texture);
            if (artwork != null && OnActionGetArtWork != null)
            {
                OnActionGetArtWork(song, artwork);
            }

            AudioClip clip = null;
            yield return Supports.LoadClipCoroutine(false, song.song_path, loaded => clip = loaded, true);
            if (clip != null && OnActionGetSongData != null)
            {
                OnActionGetSongData(song, clip);
            }
        }
        Complete(DOWNLOADER_TYPE.SongData);
        Complete(DOWNLOADER_TYPE.ArtWork);

        foreach (FilterData filter in data.filter_list)
        {
            Texture2D icon = null;
            yield return DownloadTexture(filter.icon_url, texture => icon = texture);
            if (icon != null && OnActionGetFilter != null)
            {
                OnActionGetFilter(filter, icon);
            }
        }
        Complete(DOWNLOADER_TYPE.Filter);

        if (OnActionDownloadFinish != null)
        {
            OnActionDownloadFinish();
        }
    }

    private IEnumerator DownloadTexture(string url, Action<Texture2D> onLoaded)
    {
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }
        WWW request = new WWW(url);
        yield return request;
        if (string.IsNullOrEmpty(request.error))
        {
            onLoaded(request.texture);
        }
        else
        {
            Debug.LogError("AssetsDownloader: " + request.error);
        }
        request.Dispose();
    }

    private void Complete(DOWNLOADER_TYPE type)
    {
        if (OnActionCompleteDownload != null)
        {
            OnActionCompleteDownload(type);
        }
    }
}
