using UnityEngine;

/// <summary>
/// A chart song as the top-chart list shows it. progress runs 0 to 100 while
/// isDownloadingAudioClip is set; clip is null until the audio has arrived.
/// </summary>
public class TopSongData
{
    public string name;
    public string artwork;
    public string artist;
    public string url;
    public int rank;
    public int song_id;
    public int set_filter_id;
    public AudioClip clip;
    public Texture2D imgArtwork;
    public bool isDownloadingAudioClip;
    public float progress;
}
