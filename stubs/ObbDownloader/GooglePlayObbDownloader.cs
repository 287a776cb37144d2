// Stand-in for the Google Play OBB Downloader plugin (IGooglePlayObbDownloader,
// GooglePlayObbDownloadManager). The downloader is available and the app's data ships with the
// build, in Application.dataPath, so the main expansion file counts as present and nothing is
// fetched.
using UnityEngine;

public interface IGooglePlayObbDownloader
{
    string PublicKey { get; set; }

    string GetExpansionFilePath();

    string GetMainOBBPath();

    void FetchOBB();
}

public static class GooglePlayObbDownloadManager
{
    private static IGooglePlayObbDownloader _downloader;

    public static IGooglePlayObbDownloader GetGooglePlayObbDownloader()
    {
        if (_downloader == null)
        {
            _downloader = new StandInObbDownloader();
        }
        return _downloader;
    }

    public static bool IsDownloaderAvailable()
    {
        return true;
    }

    private sealed class StandInObbDownloader : IGooglePlayObbDownloader
    {
        public string PublicKey { get; set; }

        public string GetExpansionFilePath()
        {
            return Application.dataPath;
        }

        public string GetMainOBBPath()
        {
            return Application.dataPath;
        }

        public void FetchOBB()
        {
            Debug.Log("OBB downloader: the app's data is already in " + Application.dataPath + ", nothing to fetch");
        }
    }
}
