/*
 * Streams the video found at path into RawImages and shows a captured frame as a thumbnail while
 * stopped. StartVideo adds a VideoPlayer and an AudioSource to this object and prepares the clip,
 * so it must run before the other calls, several of which use those components without checks. The
 * play and pause buttons both call BtnPlayOrPause_Click, which swaps between the thumbnail and the
 * live video image and then lets PlayAndRestart either start playback or stop and prepare again
 * from the beginning. isStop holds the stopped state, and CallInHome sets looping and muted
 * playback for the next start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class StreamVideo : MonoBehaviour
{
    public RawImage imageThumbnail;
    public RawImage imageVideo;
    public string path;
    private VideoPlayer videoPlayer;
    private VideoSource videoSource;
    private AudioSource audioSource;
    /// <summary>
    /// Stays true until playVideo first runs; PlayAndRestart uses it to pick its branch.
    /// </summary>
    private bool firstRun = true;
    /// <summary>
    /// True whenever the video is stopped or prepared but not playing; GetIsPause returns it.
    /// </summary>
    private bool isStop;
    private bool isLoop;
    private bool isMute;
    public Button btnPlay;
    public Button btnPause;

    private void Start()
    {
        btnPlay.onClick.RemoveAllListeners();
        btnPlay.onClick.AddListener(BtnPlayOrPause_Click);
        btnPause.onClick.RemoveAllListeners();
        btnPause.onClick.AddListener(BtnPlayOrPause_Click);
    }

    public void BtnPlayOrPause_Click()
    {
        // When stopped, the video texture is bound to imageVideo and shown before PlayAndRestart
        // starts playback. Otherwise the thumbnail is brought back before PlayAndRestart stops
        // playback.
        if (isStop)
        {
            SetImageVideo(imageVideo);
            imageThumbnail.enabled = false;
            imageVideo.gameObject.SetActive(true);
        }
        else
        {
            imageThumbnail.enabled = true;
            imageVideo.gameObject.SetActive(false);
        }
        PlayAndRestart();
    }

    public bool GetIsPause()
    {
        return isStop;
    }

    public void StartVideo()
    {
        StartCoroutine(playVideo());
    }

    /// <summary>
    /// Does nothing until StartVideo has created the components. It then stops playback, shows the
    /// thumbnail and prepares again, reusing the existing components.
    /// </summary>
    public void Reset()
    {
        if (videoPlayer != null && audioSource != null)
        {
            imageThumbnail.texture = videoPlayer.texture;
            videoPlayer.Stop();
            audioSource.Stop();
            btnPlay.gameObject.SetActive(true);
            imageThumbnail.enabled = true;
            imageVideo.gameObject.SetActive(false);
            isStop = true;
            StartCoroutine(playVideo(false));
        }
    }

    /// <summary>
    /// With is_new true it adds new components; with false it reuses those already in the fields.
    /// It waits a frame at a time until preparation ends, then copies the current video texture to
    /// the thumbnail as its frame.
    /// </summary>
    private IEnumerator playVideo(bool is_new = true)
    {
        btnPlay.gameObject.SetActive(true);
        firstRun = false;
        isStop = true;
        if (is_new)
        {
            videoPlayer = gameObject.AddComponent<VideoPlayer>();
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        videoPlayer.playOnAwake = false;
        audioSource.playOnAwake = false;
        audioSource.Pause();

        videoPlayer.source = VideoSource.Url;
        videoPlayer.url = path;
        // Audio goes through track 0 to the AudioSource, which is why the AudioSource is played,
        // paused and stopped alongside the player.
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

        imageThumbnail.texture = videoPlayer.texture;
        while (videoPlayer.isPlaying)
        {
            Debug.LogWarning("Video Time: " + Mathf.FloorToInt((float)videoPlayer.time));
            yield return null;
        }
    }

    public void SetImageVideo(RawImage Img)
    {
        Img.texture = videoPlayer.texture;
    }

    public void PlayAndRestart()
    {
        // Three cases: while playing, it saves the frame as the thumbnail, stops and prepares
        // again from the start; while stopped, it clears the thumbnail, plays and applies the loop
        // and mute flags; before any preparation, it only prepares.
        if (!firstRun && !isStop)
        {
            imageThumbnail.texture = videoPlayer.texture;
            videoPlayer.Stop();
            audioSource.Stop();
            StartCoroutine(playVideo(false));
            btnPlay.gameObject.SetActive(true);
            isStop = true;
        }
        else if (!firstRun && isStop)
        {
            imageThumbnail.texture = null;
            videoPlayer.Play();
            audioSource.Play();
            if (isLoop)
                videoPlayer.isLooping = true;
            if (isMute)
                audioSource.volume = 0;
            btnPlay.gameObject.SetActive(false);
            isStop = false;
        }
        else
        {
            StartCoroutine(playVideo(false));
        }
    }

    public void Pause()
    {
        videoPlayer.Pause();
        audioSource.Pause();
    }

    public void Resume()
    {
        if (videoPlayer != null)
            videoPlayer.Play();
        if (audioSource != null)
            audioSource.Play();
    }

    /// <summary>
    /// The flags take effect the next time PlayAndRestart starts playback.
    /// </summary>
    public void CallInHome()
    {
        isLoop = true;
        isMute = true;
    }
}
