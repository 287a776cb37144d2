/*
 * Plays a locally stored video described by VideoData through a VideoPlayer and AudioSource set in
 * the scene. InitData stores the data, shows its thumbnail and arms a one-time preparation. The
 * first play click after that prepares the file from VideoLocalManager's persistent path, and
 * later clicks only toggle play and pause. isPlay holds the state, and Reset returns the controls
 * to the stopped layout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class VideoPlay : MonoBehaviour
{
    [SerializeField]
    private RawImage imageVideo;
    [SerializeField]
    private RawImage imageThumbnail;
    [SerializeField]
    private VideoPlayer videoPlayer;
    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private Button btnPlay;
    [SerializeField]
    private Button btnPause;

    private VideoData data;
    /// <summary>
    /// Set by InitData and cleared on the first play, so preparation runs once for each data given.
    /// </summary>
    private bool isInit;
    private bool isPlay = false;
    private bool isMute;

    private void Start()
    {
        btnPlay.onClick.RemoveAllListeners();
        btnPlay.onClick.AddListener(BtnPlayOrPause_Click);
        btnPause.onClick.RemoveAllListeners();
        btnPause.onClick.AddListener(BtnPlayOrPause_Click);
    }

    /// <summary>
    /// Null data is ignored and the previous data and state are kept. Non-null data always resets
    /// the view to stopped before the mute flag is stored.
    /// </summary>
    public void InitData(VideoData data, bool isMute = false)
    {
        if (data != null)
        {
            this.data = data;
            Reset();
            this.isMute = isMute;
            isInit = true;
            // The previous thumbnail texture stays when the new data has none.
            if (data.textureThumbnail != null)
            {
                imageThumbnail.texture = data.textureThumbnail;
            }
        }
    }

    public void BtnPlayOrPause_Click()
    {
        // Pausing keeps the playback position; Reset only changes the UI and the flag.
        if (isPlay)
        {
            audioSource.Pause();
            videoPlayer.Pause();
            Reset();
        }
        else
        {
            // The first play starts preparation and reveals the video image later in Delay. Later
            // plays reveal it at once because its texture is already assigned. Play is called in
            // the same click in both cases.
            if (isInit)
            {
                StartCoroutine(PlayVideo());
                isInit = false;
            }
            else
            {
                imageVideo.gameObject.SetActive(true);
                imageThumbnail.gameObject.SetActive(false);
            }
            videoPlayer.Play();
            audioSource.Play();
            videoPlayer.isLooping = true;
            if (isMute)
            {
                audioSource.volume = 0;
            }
            // The pause button is active and visible only while playing; Reset disables and hides
            // it again.
            btnPause.interactable = true;
            btnPause.targetGraphic.enabled = true;
            btnPlay.gameObject.SetActive(false);
            isPlay = true;
        }
    }

    public void Pause()
    {
        if (audioSource != null && videoPlayer != null)
        {
            audioSource.Pause();
            videoPlayer.Pause();
        }
    }

    public void Resume()
    {
        if (audioSource != null && videoPlayer != null)
        {
            videoPlayer.Play();
            audioSource.Play();
        }
    }

    public bool GetIsPlay()
    {
        return isPlay;
    }

    /// <summary>
    /// Stopped layout: play button shown, pause button disabled and hidden, thumbnail shown instead
    /// of the video image.
    /// </summary>
    private void Reset()
    {
        btnPlay.gameObject.SetActive(true);
        isPlay = false;
        btnPause.interactable = false;
        btnPause.targetGraphic.enabled = false;
        imageVideo.gameObject.SetActive(false);
        imageThumbnail.gameObject.SetActive(true);
    }

    private IEnumerator PlayVideo()
    {
        videoPlayer.playOnAwake = false;
        audioSource.playOnAwake = false;
        audioSource.Pause();

        videoPlayer.source = VideoSource.Url;
        // The file name comes from data.name, so InitData must have been given non-null data
        // before this runs.
        videoPlayer.url = VideoLocalManager.GetPathPersistentDataPath(data.name);
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;

        videoPlayer.EnableAudioTrack(0, true);
        videoPlayer.SetTargetAudioSource(0, audioSource);

        videoPlayer.controlledAudioTrackCount = 1;
        videoPlayer.Prepare();
        videoPlayer.StepForward();
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }

        // Once prepared, the texture is bound to imageVideo, but showing it is deferred to Delay.
        imageVideo.texture = videoPlayer.texture;
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        // The switch from thumbnail to video image happens half a second later.
        yield return new WaitForSeconds(0.5f);
        imageVideo.gameObject.SetActive(true);
        imageThumbnail.gameObject.SetActive(false);
    }
}
