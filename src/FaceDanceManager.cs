using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rhythm game's round (VisagePlay scene). Every few beats of the song it asks for a face
/// action; making that face scores by how fast it came (faster ranks higher, crazy time doubles
/// the points), and a cue left unanswered breaks the perfect combo. The round ends when the song
/// timer runs out, and a solo round then opens the Score scene.
/// </summary>
public class FaceDanceManager : SingletonMono<FaceDanceManager>
{
    /// <summary>
    /// A duel player as the multiplayer screens show them; status is 1 won, 0 drew, -1 lost.
    /// </summary>
    public class DancePlayer
    {
        public string name;
        public Texture imgFDChallenger;
        public int status;
        public int score;
    }

    [Serializable]
    public class UI
    {
        public Text scoreTxt;
        public Text cueTxt;
    }

    private const int BEATS_PER_CUE = 4;
    /// <summary>
    /// Seconds a multiplayer round may stay in the background before the player is dropped.
    /// </summary>
    private const float TIMEOUT_IN_BG = 10f;
    /// <summary>
    /// An emotion at this strength or more counts as pulling a face.
    /// </summary>
    private const float PROHIBITED_EMO_LEVEL = 0.9f;

    private static readonly FaceActionType[] CUES =
    {
        FaceActionType.FACE_LEFT,
        FaceActionType.FACE_RIGHT,
        FaceActionType.FACE_UP,
        FaceActionType.FACE_DOWN,
        FaceActionType.FACE_SMILE_1,
        FaceActionType.OPEN_MOUTH
    };

    /// <summary>
    /// Reaction time limits (seconds) and points for PERFECT, EXCELLENT, GREAT, COOL; a slower
    /// answer is OK.
    /// </summary>
    private static readonly float[] RANK_TIMES = { 0.5f, 1f, 1.5f, 2f };
    private static readonly int[] RANK_SCORES = { 100, 80, 60, 40, 20 };

    public static event Action OnChange;
    public static ColorCurrent colorCurrent;
    public static bool isMultiplayer;
    public static bool isEndless;
    public static bool _hasInitGoCrazy;
    public static DancePlayer me = new DancePlayer();
    public static DancePlayer opponent = new DancePlayer();
    public static int SongId;
    public static int SongId1;
    public static int SongId2;

    public UI ui = new UI();
    public SongTimer timer;

    [HideInInspector]
    public bool isTutorial;
    [HideInInspector]
    public bool isRecog;

    private bool _isActive;
    private bool _isPlaying;
    private bool _isPause;
    private bool _isCrazy;
    private int _beatCount;
    private int _cueIndex;
    private bool _hasCue;
    private FaceActionType _cue;
    private float _cueTime;
    private float _backgroundSince = -1f;

    /// <summary>
    /// Gets the round ready; it starts at once, or when face recognition is running, once it ends
    /// (StartShowIntroduction).
    /// </summary>
    public void Active()
    {
        _isActive = true;
        _isPlaying = false;
        _isPause = false;
        _isCrazy = false;
        _hasCue = false;
        _beatCount = 0;
        _cueIndex = 0;
        GameValue.Reset();
        me.score = 0;
        ShowScore();
        ui.cueTxt.text = string.Empty;

        SongProperty song = GameManager.CurrentSong;
        if (timer != null && song != null)
        {
            // An uploaded song of two minutes or more is played for 90 seconds.
            timer.Active(GameManager.isSongDurationOver2Mins ? 90f : song.Duration, song.Name, GameManager.isSongDurationOver2Mins);
        }
        if (!isRecog)
        {
            StartShowIntroduction();
        }
    }

    /// <summary>
    /// Starts the song, its beats and the timer.
    /// </summary>
    public void StartShowIntroduction()
    {
        if (!_isActive || _isPlaying)
        {
            return;
        }
        _isPlaying = true;
        if (SingletonMono<SongManager>.Instance != null)
        {
            SingletonMono<SongManager>.Instance.Play(OnBeat);
        }
        if (timer != null)
        {
            timer.Run();
        }
    }

    /// <summary>
    /// Starts recording the round when the recorder is free.
    /// </summary>
    public void TryAutoRecordVideo()
    {
        VideoRecorder recorder = SingletonMono<VideoRecorder>.Instance;
        if (recorder != null && !recorder.isRunning)
        {
            recorder.Record();
        }
    }

    /// <summary>
    /// The face actions seen this frame. While paused in the tutorial, this goes on with play.
    /// </summary>
    public void Detect(List<FaceActionType> actions)
    {
        if (_isPause)
        {
            if (isTutorial)
            {
                Resume();
            }
            return;
        }
        if (!_isPlaying || !_hasCue || actions == null || !actions.Contains(_cue))
        {
            return;
        }
        Hit(Time.time - _cueTime);
    }

    /// <summary>
    /// Crazy time: points count double for Constant.CRAZY_DURATION seconds.
    /// </summary>
    public void goCrazy()
    {
        _isCrazy = true;
        CancelInvoke("EndCrazy");
        Invoke("EndCrazy", Constant.CRAZY_DURATION);
    }

    public void Pause()
    {
        _isPause = true;
        if (SingletonMono<SongManager>.Instance != null)
        {
            SingletonMono<SongManager>.Instance.Pause();
        }
        if (timer != null)
        {
            timer.Pause();
        }
    }

    /// <summary>
    /// The tutorial's button step is done: play goes on.
    /// </summary>
    public void finishTutorialButton()
    {
        if (_isPause)
        {
            Resume();
        }
    }

    /// <summary>
    /// Pulling a full-strength expression while no face is asked for breaks the perfect combo.
    /// fp (the feature points) is not needed for this check.
    /// </summary>
    public void CheckProhibitedEmo(float[] fp, float[] e)
    {
        if (!_isPlaying || _isPause || _hasCue || e == null)
        {
            return;
        }
        foreach (float emotion in e)
        {
            if (emotion >= PROHIBITED_EMO_LEVEL)
            {
                GameValue.PerfectCombo = 0;
                return;
            }
        }
    }

    /// <summary>
    /// The song is over: the round stops, and a solo round opens the Score scene.
    /// </summary>
    public void EndSong()
    {
        if (!_isActive)
        {
            return;
        }
        _isActive = false;
        _isPlaying = false;
        _hasCue = false;
        _isCrazy = false;
        CancelInvoke("EndCrazy");
        if (timer != null)
        {
            timer.Stop();
        }
        if (SingletonMono<SongManager>.Instance != null)
        {
            SingletonMono<SongManager>.Instance.Stop(true);
        }
        me.score = GameValue.Score;
        if (isMultiplayer)
        {
            return;
        }
        GameManager.CurrentScene = GameScene.GAME_OVER_SOLO;
        GameManager gameManager = SingletonMono<GameManager>.Instance;
        gameManager.StartCoroutine(gameManager.HandleLoadScene("Score", () => gameManager.GameOver()));
    }

    public void StartTimeoutAppInBG()
    {
        _backgroundSince = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// True when the app stayed in the background longer than TIMEOUT_IN_BG.
    /// </summary>
    public bool StopTimeoutAppInBG()
    {
        bool timedOut = _backgroundSince >= 0f && Time.realtimeSinceStartup - _backgroundSince > TIMEOUT_IN_BG;
        _backgroundSince = -1f;
        return timedOut;
    }

    private void OnBeat()
    {
        if (!_isPlaying || _isPause)
        {
            return;
        }
        _beatCount++;
        if (_beatCount % BEATS_PER_CUE != 0)
        {
            return;
        }
        if (_hasCue)
        {
            GameValue.PerfectCombo = 0;
        }
        _cue = CUES[_cueIndex % CUES.Length];
        _cueIndex++;
        _hasCue = true;
        _cueTime = Time.time;
        ui.cueTxt.text = _cue.ToString();
    }

    private void Hit(float reaction)
    {
        int rank = 0;
        while (rank < RANK_TIMES.Length && reaction > RANK_TIMES[rank])
        {
            rank++;
        }
        int points = RANK_SCORES[rank] * (_isCrazy ? 2 : 1);
        GameValue.Score += points;
        if (_isCrazy)
        {
            GameValue.MaxCrazyScore += points;
        }
        switch ((Ranking)rank)
        {
            case Ranking.PERFECT:
                GameValue.Perfect++;
                GameValue.PerfectCombo++;
                break;
            case Ranking.EXCELLENT:
                GameValue.Excellent++;
                break;
            case Ranking.GREAT:
                GameValue.Great++;
                break;
            case Ranking.COOL:
                GameValue.Cool++;
                break;
            default:
                GameValue.Ok++;
                break;
        }
        if ((Ranking)rank != Ranking.PERFECT)
        {
            GameValue.PerfectCombo = 0;
        }
        me.score = GameValue.Score;
        _hasCue = false;
        ui.cueTxt.text = string.Empty;
        ShowScore();

        // ColorCurrent lists the ranks' colours in the same order, PERFECT to OK.
        colorCurrent = (ColorCurrent)rank;
        if (OnChange != null)
        {
            OnChange();
        }
    }

    private void Resume()
    {
        _isPause = false;
        if (SingletonMono<SongManager>.Instance != null)
        {
            SingletonMono<SongManager>.Instance.Resume();
        }
        if (timer != null)
        {
            timer.Resume();
        }
    }

    private void EndCrazy()
    {
        _isCrazy = false;
    }

    private void ShowScore()
    {
        ui.scoreTxt.text = GameValue.Score.ToString();
    }
}
