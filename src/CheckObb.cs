/*
 * Keeps one persistent component that, on Awake, gets an OBB downloader, gives it a public key and
 * checks for the main expansion file, fetching it when absent. Any later copy destroys its own
 * GameObject.
 */
using UnityEngine;

public class CheckObb : MonoBehaviour
{
	static CheckObb Instance;

	private IGooglePlayObbDownloader m_obbDownloader;

	private void Awake()
	{
		// The first instance takes the static slot and survives scene loads, and later ones are
		// removed, so the check runs once per app session.
		if (Instance == null)
		{
			Instance = this;

            Debug.Log("Check Obb call");

            m_obbDownloader = GooglePlayObbDownloadManager.GetGooglePlayObbDownloader();
			m_obbDownloader.PublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";

            CheckWithAndroidOBBIfNeeded();

			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void CheckWithAndroidOBBIfNeeded()
	{
		if (!GooglePlayObbDownloadManager.IsDownloaderAvailable())
		{
			Debug.Log("Cannot start download Obb");
			return;
		}
		
		string expPath = m_obbDownloader.GetExpansionFilePath();
		
		if (expPath == null)
		{
			Debug.Log("External storage is not available for Obb");
			return;
		}
		
        string mainPath = m_obbDownloader.GetMainOBBPath();

        // If the download exists, start, otherwise download it
        if (mainPath == null)
		{
			Debug.Log("Obb not available, start download...");
			m_obbDownloader.FetchOBB();
		}
        else
        {
            Debug.Log("Obb exist!");
        }
    }

}
