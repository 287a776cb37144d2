using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handle time of song to current game.
/// </summary>
public class SongTimer : MonoBehaviour
{
    /// <summary>
    /// Time of text.
    /// </summary>
    public Text timeTxt;

    /// <summary>
    /// Name and artist of song.
    /// </summary>
    public Text nameTxt;

    /// <summary>
    /// Name of song.
    /// </summary>
    public RectTransform rectName;

    /// <summary>
    /// Name song reset.
    /// </summary>
    public RectTransform rectNameParent;

    /// <summary>
    /// Slider when timer countdown.
    /// </summary>
    private Slider _slider;

    /// <summary>
    /// Elapsed time.
    /// </summary>
    private float _elapsedTime;

    /// <summary>
    /// Duration of song.
    /// </summary>
    private float _duration;

    /// <summary>
    /// Name of song.
    /// </summary>
    private string _name;

    /// <summary>
    /// Is active.
    /// </summary>
    private bool _isActive;

    /// <summary>
    /// Is pause.
    /// </summary>
    private bool _isPause;

    /// <summary>
    /// Short song 90s.
    /// </summary>
    private bool _isRun90Sec;

    /// <summary>
    /// Current time has run.
    /// </summary>
    public int currentTimeRun;

    /// <summary>
    /// Is init sound effect.
    /// </summary>
    private bool _initSoundEffect;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
    }

    /// <summary>
    /// Active song timer.
    /// </summary>
    /// <param name="duration">Duration of song.</param>
    /// <param name="name">Song name.</param>
    /// <param name="isRun90Sec">Is run short 90 second song.</param>
	public void Active(float duration, string name, bool isRun90Sec)
    {
        // The Slider is looked up on each Active call, so Active must run before Run.
        _slider = GetComponent<Slider>();
        _slider.value = 0;

        _elapsedTime = 0;
        _duration = duration;
        _name = name;
        _isPause = false;
        _isRun90Sec = isRun90Sec;

        TimeSpan t = TimeSpan.FromSeconds(duration);
        // The format shows minutes and seconds only; a 200 second song shows as 3:20, and whole
        // hours are dropped.
        timeTxt.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);

        if (GameManager.CurrentSong.Artist != null && GameManager.CurrentSong.Artist.Length > 0)
            nameTxt.text = GameManager.CurrentSong.Name + " - " + GameManager.CurrentSong.Artist;
        else
            nameTxt.text = GameManager.CurrentSong.Name;

        // The title goes back to x = 0 so each song's scroll starts from the same place.
        rectName.anchoredPosition = new Vector2(0, rectName.anchoredPosition.y);
    }

    /// <summary>
    /// Run timer.
    /// </summary>
    public void Run()
    {
        _isActive = true;

        if (!_isRun90Sec)
        {
            StartCoroutine(this.runFull());
        }
        else
        {
            StartCoroutine(this.run90Sec());
        }
    }

    /// <summary>
    /// Stop timer.
    /// </summary>
    public void Stop()
    {
        _isActive = false;
        // This also stops the countdown coroutine, so EndSong is not called after Stop.
        StopAllCoroutines();
    }

    /// <summary>
    /// Pause timer.
    /// </summary>
    public void Pause()
    {
        _isPause = true;
    }

    /// <summary>
    /// Resume timer.
    /// </summary>
    public void Resume()
    {
        _isPause = false;
    }

    /// <summary>
    /// Update every frame.
    /// </summary>
    private void Update()
    {
        if (!_isActive || _isPause)
        {
            return;
        }

        // Name of song.
        rectName.anchoredPosition = new Vector2(rectName.anchoredPosition.x - 2.5f, rectName.anchoredPosition.y);
        // Once the title has moved a full width off to the left, it wraps round to the right edge
        // of its parent.
        if (rectName.anchoredPosition.x <= -rectName.sizeDelta.x)
        {
            rectName.anchoredPosition = new Vector2(Mathf.Abs(rectNameParent.sizeDelta.x), rectName.anchoredPosition.y);
        }
    }

    /// <summary>
    /// Play full song.
    /// </summary>
    /// <returns>Coroutine wait.</returns>
    private IEnumerator runFull()
    {
        float length = _duration;
        _elapsedTime = 0.0f;
        while (true)
        {
            if (!_isPause)
            {
                // Each loop adds 0.1 to _elapsedTime to match the 0.1 second wait, so the text
                // updates about once per second.
                _elapsedTime += 0.1f;

                // The loop ends when at most one second of the song is left, then waits that
                // second before EndSong.
                if (length - SongManager.Instance.GetCurrentTime() <= 1)
                {
                    yield return new WaitForSeconds(1.0f);
                    break;
                }

                // Set slider valued.
                _slider.value = SongManager.Instance.GetCurrentTime() / length;

                // tracking 0 emotion
                if (_slider.value > 0.5f && AnalyticTrackingManager.Instance.is_0_emotion == false)
                {
                    // The zero-emotion event fires at most once, the first time more than half the
                    // song has played with no rated hits, crazy score or bonus combo.
                    var rankint = GameValue.Perfect + GameValue.Excellent + GameValue.Great + GameValue.Cool + GameValue.Ok;
                    var rank = 50 * rankint + GameValue.MaxCrazyScore + GameValue.TotalBonusCombo;
                    if (rank == 0)
                    {
                        AnalyticTrackingManager.Instance.is_0_emotion = true;
                        AnalyticTrackingManager.Instance.LogTracking(EnumTrackingStage.play_how_to_play_0_emotions);
                    }
                }

                if (_elapsedTime >= 1.0f)
                {
                    TimeSpan t = TimeSpan.FromSeconds(length - SongManager.Instance.GetCurrentTime());
                    timeTxt.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
                    _elapsedTime = 0.0f;

                    // currentTimeRun holds the seconds left, truncated to a whole number.
                    currentTimeRun = (int)t.TotalSeconds;
                }
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return null;
            }
        }

        _slider.value = 1;
        timeTxt.text = "0:00";
        FaceDanceManager.Instance.EndSong();

        yield return null;
    }

    /// <summary>
    /// Play 90 second song
    /// </summary>
    /// <returns>Coroutine wait.</returns>
    private IEnumerator run90Sec()
    {
        float length = _duration;
        // value is not read by the loop.
        float value = 0.1f / _duration;
        _elapsedTime = 0.0f;
        _initSoundEffect = false;
        while (true)
        {
            if (!_isPause)
            {
                _elapsedTime += 0.1f;

                // set sound effect stop song
                if (length <= 5 && _initSoundEffect == false)
                {
                    _initSoundEffect = true;
                    // With 5 seconds left the song is stopped with an effect, once per run;
                    // _initSoundEffect guards against a repeat.
                    SongManager.Instance.StopWithEffect(5);
                }

                if (length <= 1)
                {
                    yield return new WaitForSeconds(1.0f);
                    break;
                }

                // In this mode the time left is counted down here, not read from the song, so
                // paused frames do not count as play.
                length -= 0.1f;

                // Set slider valued.
                _slider.value = 1.0f - (length / _duration);

                if (_elapsedTime >= 1.0f)
                {
                    TimeSpan t = TimeSpan.FromSeconds(length);
                    timeTxt.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
                    _elapsedTime = 0.0f;
                }
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return null;
            }
        }

        _slider.value = 1;
        timeTxt.text = "0:00";
        FaceDanceManager.Instance.EndSong();

        yield return null;
    }
}
