using UnityEngine;
using UnityEngine.SceneManagement;
using AudioVisualizer;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;

public class SongManager : SingletonMono<SongManager>
{
    public AudioSampler sampler;
    public AudioEventListener listener;
    public AudioSource source;
    public AudioSource realMusic;
    private AudioSource audioSource;
    private WaitForSeconds delayChangeVolume = new WaitForSeconds(0.1f); // To change volume of audio
    private Tween multiPlayDelay; // Delayed start of the multiplayer song

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Replay, Stop, Pause, Resume and the fades all act through audioSource, which is the same
        // object as realMusic.
        audioSource = realMusic;
    }

    /// <summary>
    /// Clear all music resource of realMusic
    /// </summary>
    public void ResetMusicSource()
    {
        if (realMusic.isPlaying)
        {
            realMusic.Stop(); // Stop playing
        }

        realMusic.clip = GameManager.CurrentClip;
        realMusic.volume = 1; // Original volume
        realMusic.time = 0; // To start position
        realMusic.loop = false; // Non-looping
    }

    /// <summary>
    /// Real play song with or without reset and include delay time and callback
    /// </summary>
    /// <param name="callbackOnBeat"></param>
    public void Play(UnityAction callbackOnBeat = null, bool isLoop = false)
    {
        if (realMusic.isPlaying)
        {
            realMusic.Stop(); // Stop playing
        }

        realMusic.clip = GameManager.CurrentClip;
        realMusic.volume = 1; // Original volume
        realMusic.time = 0; // To start position
        realMusic.loop = isLoop;

        // Listeners are cleared even when no callback is given, and in that case realMusic plays
        // without a beat listener.
        listener.OnBeat.RemoveAllListeners(); // Remove old action listener

        if (callbackOnBeat != null)
        {
            listener.OnBeat.AddListener(callbackOnBeat);

            if (!isLoop)
            {
                // In the non-looping case the beat listener follows source, which starts now,
                // while realMusic starts 4 seconds later, so beats run 4 seconds ahead of the
                // audible song.
                listener.audioSource = 0;

                source.loop = false;
                source.Play();

                realMusic.time = 0;
                realMusic.PlayDelayed(4);
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "Menu")
                {
                    // The menu waveform is only switched in the Menu scene, because MenuManager is
                    // only reached there.
                    MenuManager.Instance.waveform.audioSource = 1;
                }

                listener.audioSource = 1;
                realMusic.Play();
            }
        }
        else
        {
            realMusic.Play();
        }
    }

    /// <summary>
    /// Only replay song without reset and callback 
    /// </summary>
    /// <param name="isLoop"></param>
    /// <param name="playAt"></param>
    /// <param name="hasEffect"></param>
    public void Replay(bool isLoop, float playAt, bool hasEffect)
    {
        Stop(); // Stop old audio

        audioSource.loop = isLoop; // Set replay
        audioSource.time = playAt; // Start play at

        if (hasEffect)
        {
            audioSource.volume = 0;
            StartCoroutine(increaseVolume(5f));
        }
        else
        {
            audioSource.volume = 1;
        }

        audioSource.Play();
    }

    private IEnumerator increaseVolume(float duration)
    {
        // With one 0.1 s step per tick, a duration of 5 gives 0.02 per step.
        float checkSec = 0.1f / duration;

        while (true)
        {
            // Volume is raised twice per tick, so the fade-in takes about half the duration: 5
            // seconds reaches full volume in about 2.5 seconds.
            audioSource.volume += checkSec; // Increase volume
            audioSource.volume += checkSec; // Increase volume

            if (audioSource.volume >= 1)
            {
                audioSource.volume = 1;
                break;
            }

            yield return delayChangeVolume;
        }

        yield return null;
    }

    private IEnumerator decreaseVolume(float duration, UnityEvent callback = null)
    {
        float checkSec = 0.1f / duration;

        while (true)
        {
            // One step per tick, so a duration of 2 goes from volume 1 to 0 in about 2 seconds
            // before the clip stops and the callback runs.
            audioSource.volume -= checkSec; // Decrease volume

            if (audioSource.volume <= 0)
            {
                audioSource.volume = 0;
                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }

                if (callback != null)
                {
                    callback.Invoke();
                }

                break;
            }

            yield return delayChangeVolume;
        }

        yield return null;
    }

    /// <summary>
    /// Add call back method (Don't need to re-run music
    /// </summary>
    /// <param name="callbackOnBeat"></param>
    public void AddListener(UnityAction callbackOnBeat)
    {
        listener.OnBeat.AddListener(callbackOnBeat);
    }

    public void DestroyAllListeners()
    {
        listener.OnBeat.RemoveAllListeners(); // Remove old action listener
    }

    public void Stop(bool isStopAllCoroutines = true)
    {
        if (isStopAllCoroutines)
        {
            // Stopping coroutines also cancels any fade in progress, so a fade cannot raise or
            // lower the volume after the stop.
            StopAllCoroutines();
        }

        if (multiPlayDelay.IsActive())
        {
            multiPlayDelay.Kill();
        }

        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
    }

    public bool isPlaying()
    {
        return (audioSource != null && audioSource.isPlaying);
    }

    public void StopWithEffect(float duration, UnityEvent finishCallback = null)
    {
        // A fade-in still running would fight this fade-out, so every coroutine is stopped before
        // the fade-out starts.
        StopAllCoroutines();
        if (multiPlayDelay.IsActive())
        {
            multiPlayDelay.Kill();
        }
        StartCoroutine(decreaseVolume(duration, finishCallback));
    }

    public void Pause()
    {
        if (audioSource.isPlaying)
        {
            audioSource.Pause();
        }

        if (source.isPlaying)
        {
            source.Pause();
        }
    }

    public void Resume()
    {
        if (!audioSource.isPlaying)
        {
            audioSource.UnPause();
        }

        if (!source.isPlaying)
        {
            source.UnPause();
        }
    }

    void OnApplicationPause(bool focus)
    {
        // Volume is 1 when focus is false and 0 when it is true; the comparison is on the
        // parameter value, not its name.
        if (audioSource != null)
        {
            if (!focus)
            {
                audioSource.volume = 1; // Volume
            }
            else
            {
                audioSource.volume = 0;
            }
        }
    }

    public float GetCurrentTime()
    {
        return audioSource.time;
    }

    public static string getSpeed(int beatsPerMinute)
    {
        // Zero, negative, and 1 to 79 all fall through to "Normal". Ranges are checked in this
        // order, so 151 and above is "Insane" and 80 to 94 is "Easy".
        if (beatsPerMinute > 0)
        {
            if (beatsPerMinute >= 95 && beatsPerMinute <= 120)
            {
                return "Normal";
            }
            else if (beatsPerMinute >= 121 && beatsPerMinute <= 140)
            {
                return "Hard";
            }
            else if (beatsPerMinute >= 141 && beatsPerMinute <= 150)
            {
                return "Crazy";
            }
            else if (beatsPerMinute >= 151)
            {
                return "Insane";
            }
            else if (beatsPerMinute >= 80 && beatsPerMinute <= 94)
            {
                return "Easy";
            }
        }
        return "Normal";
    }

    /// <summary>
    /// Only use for playing song with 2 people
    /// </summary>
    public void PrepareSecondClip()
    {
        SongProperty song = GameManager.CurrentSong;
        // The clip loads asynchronously, so source may still hold its old clip if play is called
        // before the load completes.
        StartCoroutine(Supports.LoadClipCoroutine(song.isUserUploaded, song.Filename, (clip) =>
        {
            source.clip = clip;
            source.volume = 1;
            source.time = 0;
        }));
    }

    /// <summary>
    /// Song for multiplayer mode
    /// </summary>
    public void PlaySongForMulti()
    {
        if (realMusic.isPlaying)
        {
            realMusic.Stop(); // Stop old song, if it's playing
        }

        // An existing clip is kept, so a clip already set on realMusic is not replaced with
        // GameManager.CurrentClip.
        if(realMusic.clip == null)
        {
            realMusic.clip = GameManager.CurrentClip; // Song for multi player mode
        }
       
        realMusic.loop = false; // Non-looping
        realMusic.volume = 1; // Original volume
        realMusic.time = 0; // To start position

        // Play starts after 4 seconds, the same lead-in that Play uses for non-looping songs. Stop
        // and StopWithEffect cancel this delayed call.
        multiPlayDelay = DOVirtual.DelayedCall(4, () => // Play
        {
            realMusic.Play();
        });
    }
}
