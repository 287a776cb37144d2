using System;
using UnityEngine;

/// <summary>
/// One chart song from the server list. texture and audioclip stay null until the asset
/// downloader has fetched the artwork and the audio.
/// </summary>
[Serializable]
public class SongData
{
    public string song_id;
    public string name;
    public string song_path;
    public string artist;
    public string artwork_url;
    public string set_filter_id;
    public float song_length;

    [NonSerialized]
    public Texture2D texture;
    [NonSerialized]
    public AudioClip audioclip;
}
