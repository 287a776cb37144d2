/// <summary>
/// What an AssetsDownloader run has finished fetching.
/// </summary>
public enum DOWNLOADER_TYPE
{
    SongData,
    ArtWork,
    Filter,
    Beat
}
