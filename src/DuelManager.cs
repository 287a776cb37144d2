/*
 * Runs a two-player face-dance duel. Active rotates to landscape, starts the camera, the timer and
 * both players, then shows an intro. introFinish starts the song with generateBeat as its beat
 * listener. Each beat spawns the same face action in the same screen column for both players,
 * following fixed two-step flows. The cooldown between spawns comes from GameValue.VelocityTime
 * and is enforced by the increaseAccelerator coroutine through the shared _elapsedGenerate and
 * _isGenerated fields. Timed "crazy" phases swap the song listeners to the players' CrazyBeat and
 * back. EndSong waits until both players' pending actions are cleared, then tears everything down
 * through Dispose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TelviTor.Ecs;
using PathologicalGames;
using Ixnolin.Extend.System;
using UnityEngine.UI;
using Ixnolin.Extend.Unity.UI;
using DG.Tweening;
using Holoville.HOTween.Plugins;
using FaceDanceSupport.Sequence;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Ixnolin.Extend.Unity;
using System;

public class DuelManager : SingletonMono<DuelManager>
{
    public const float BEAT_DISTANCE = 1600f;
    public const float EMO_SIZE = 260f;

    /// <summary>
    /// Set true on the first allowed beat and false when the song finishes. The cooldown countdown
    /// runs only while this is true.
    /// </summary>
    public bool MusicStart
    {
        get;
        set;
    }

    public bool isPause
    {
        get;
        set;
    }

    /// <summary>
    /// While true, generateBeat and the cooldown countdown do nothing; beats go to the players'
    /// CrazyBeat instead.
    /// </summary>
    public bool isCrazy
    {
        get;
        set;
    }

    public PlayerManager player1;
    public PlayerManager player2;
    public Color[] waveformColor;
    public GameObject botBar;
    public SongTimer timer;

    /// <summary>
    /// The song timer takes its duration and name from GameManager.CurrentSong, which must be set
    /// before this call.
    /// </summary>
    public void Active()
    {
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        FDController.Instance.cameraEnable();
        timer.Active(GameManager.CurrentSong.Duration, GameManager.CurrentSong.Name);
        player1.Active();
        player2.Active();
        intro();
    }

    int _faceActionCount = 0;
    List<float> _listColumn = new List<float>();
    /// <summary>
    /// Each inner list is a flow of actions spawned on consecutive beats; see generateBeat.
    /// </summary>
    List<List<FaceActionType>> FaceFlow = new List<List<FaceActionType>>();
    private void Awake()
    {
        _faceActionCount = Enum.GetNames(typeof(FaceActionType)).Length;
        flowFace();
    }

    void flowFace()
    {
        List<FaceActionType> flow1 = new List<FaceActionType>();
        flow1.Add(FaceActionType.FACE_LEFT);
        flow1.Add(FaceActionType.FACE_RIGHT);

        List<FaceActionType> flow2 = new List<FaceActionType>();
        flow2.Add(FaceActionType.FACE_SMILE_1);
        flow2.Add(FaceActionType.FACE_SAD);

        List<FaceActionType> flow3 = new List<FaceActionType>();
        flow3.Add(FaceActionType.MOUTH_LEFT);
        flow3.Add(FaceActionType.MOUTH_RIGHT);

        List<FaceActionType> flow4 = new List<FaceActionType>();
        flow4.Add(FaceActionType.MOUTH_LEFT_TILT);
        flow4.Add(FaceActionType.MOUTH_RIGHT_TILT);

        List<FaceActionType> flow5 = new List<FaceActionType>();
        flow5.Add(FaceActionType.FACE_UP);
        flow5.Add(FaceActionType.FACE_DOWN);

        List<FaceActionType> flow6 = new List<FaceActionType>();
        flow6.Add(FaceActionType.FACE_LEFT);
        flow6.Add(FaceActionType.FACE_RIGHT);

        List<FaceActionType> flow7 = new List<FaceActionType>();
        flow7.Add(FaceActionType.CLOSE_EYE_LEFT);
        flow7.Add(FaceActionType.CLOSE_EYE_RIGHT);

        List<FaceActionType> flow8 = new List<FaceActionType>();
        flow8.Add(FaceActionType.FACE_SMILE_2);
        flow8.Add(FaceActionType.FACE_SMILE_1);

        FaceFlow.Add(flow1);
        FaceFlow.Add(flow2);
        FaceFlow.Add(flow3);
        FaceFlow.Add(flow4);
        FaceFlow.Add(flow5);
        FaceFlow.Add(flow6);
        FaceFlow.Add(flow7);
        FaceFlow.Add(flow8);
    }


    const float margin = 62f;
    const float face_real_size = 304f;
    int _columns = 0;
    bool _hasInit = false;
    /// <summary>
    /// Columns are computed here because generateBeat reads _listColumn when it places spawned
    /// actions.
    /// </summary>
    void Start()
    {
        devideColumn();
        _hasInit = true;
        SingletonMono<GameManager>.Instance.Duel();
    }

    /// <summary>
    /// Splits half the canvas width, minus 124, into as many 304-wide slots as fit, spreading the
    /// leftover evenly between them. Example with a width of 1920: 836 usable gives 2 columns, 228
    /// leftover and a 228 gap, so columns start at 62 and 594.
    /// </summary>
    void devideColumn()
    {
        float fWidth = CanvasResize.Width / 2f - 124;
        _columns = (int)(fWidth / face_real_size);
        float total_margin = fWidth - face_real_size * _columns;
        // With a single column there is no gap between columns.
        float fMargin = _columns > 1 ? total_margin / (_columns- 1) : 0f;
        for (int i = 0; i < _columns; i++)
        {
            float temp = margin + face_real_size * i + (fMargin * i);
            _listColumn.Add(temp);
        }
    }

    /// <summary>
    /// Resets the flags and stops every coroutine and pending Invoke, including the crazy-phase
    /// timers, then stops the camera and the song and removes its listeners.
    /// </summary>
    public void Dispose()
    {
        MusicStart = false;
        isPause = false;
        isCrazy = false;

        StopAllCoroutines();
        CancelInvoke();
        timer.Stop();
        FDController.Instance.cameraPause();
        SingletonMono<SongManager>.Instance.DestroyAllListeners();
        SingletonMono<SongManager>.Instance.Stop(true);
    }

    /// <summary>
    /// Hides the waveforms and the bottom bar while the intro panel is shown. introIntroduce and
    /// introFinish bring them back.
    /// </summary>
    void intro()
    {
        player1.objects.waveform.gameObject.SetActive(false);
        player2.objects.waveform.gameObject.SetActive(false);
        botBar.SetActive(false);

        BlackPanel.Active(false);
        IgnorePanel.Active();
        SingletonMono<IntroPanel>.Instance.Active();
    }

    public void introIntroduce()
    {
        StartCoroutine(showUIAfterIntroIntroduce());
    }

    /// <summary>
    /// Alpha rises by Time.deltaTime each frame, about one second to full, and stays frozen while
    /// paused.
    /// </summary>
    IEnumerator showUIAfterIntroIntroduce()
    {
        botBar.SetActive(true);
        var cv = botBar.GetComponent<CanvasGroup>();
        cv.alpha = 0;

        while (true)
        {
            yield return null;
            if (isPause == false)
            {
                cv.alpha += Time.deltaTime;
                if (cv.alpha >= 1)
                {
                    break;
                }
            }
        }
    }

    public void introFinish()
    {
        IgnorePanel.Stop();
		SingletonMono<IntroPanel>.Instance.Stop();
        BlackPanel.Stop();
        player1.objects.waveform.gameObject.SetActive(true);
        player2.objects.waveform.gameObject.SetActive(true);
        // Both players get the same randomly chosen waveform colour.
        Color color = waveformColor[UnityEngine.Random.Range(0, waveformColor.Length)];
        player1.objects.waveform.bottomColor = color;
        player2.objects.waveform.bottomColor = color;

        player1.objects.waveform.Reset();
        player2.objects.waveform.Reset();

        timer.Run();
        // From here on the song calls generateBeat, but beats spawn only after
        // waitToAllowGenerateBeat has waited 3 seconds.
        SingletonMono<SongManager>.Instance.Play(generateBeat);
        StartCoroutine(increaseAccelerator());
        StartCoroutine(waitToAllowGenerateBeat());
        goCrazy();
    }

    private bool _beatGeneratedAllowed = false;
    IEnumerator waitToAllowGenerateBeat()
    {
        yield return new WaitForSeconds(3);
        _beatGeneratedAllowed = true;
        yield return null;
    }

    float _elapsedGenerate = 0;
    bool _isGenerated = false;
    bool _isGeneratedFaceTutorial = false;
    /// <summary>
    /// Turns the -1 marker set by generateBeat into a cooldown of 10% of the remaining
    /// VelocityTime, counts it down, then clears _isGenerated so the next beat may spawn. Example:
    /// with VelocityTime at 20 the cooldown is 2 s. The countdown pauses during pause, crazy phases
    /// and before music starts.
    /// </summary>
    IEnumerator increaseAccelerator()
    {
        _elapsedGenerate = 0;
        _isGenerated = false;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (!isPause && !isCrazy && MusicStart)
            {
                if(_elapsedGenerate == -1 && _isGenerated)
                {
                    _elapsedGenerate = GameValue.VelocityTime * 0.1f;
                }
                if (_elapsedGenerate > 0 && _isGenerated)
                {
                    _elapsedGenerate -= Time.deltaTime;
                    if(_elapsedGenerate <= 0)
                    {
                        _elapsedGenerate = 0;
                    }
                }
                if(_elapsedGenerate == 0 && _isGenerated)
                {
                    _elapsedGenerate = 0;
                    _isGenerated = false;
                }
                // VelocityTime shrinks in real time, so cooldowns get shorter as the song goes on.
                GameValue.VelocityTime -= Time.deltaTime;
                if (GameValue.VelocityTime <= 0)
                {
                    break;
                }
            }
        }
        // Once VelocityTime runs out there is no cooldown, and every allowed beat spawns.
        GameValue.VelocityTime = 0;
        _elapsedGenerate = 0;
        _isGenerated = false;
        yield return null;
    }

    int _columnCount = 0;
    int _currentColumn = -1;
    private int _countFaceFlow = 0;
    int _currentFlow = -1;
    /// <summary>
    /// Spawns only when beats are allowed, the game is not paused or crazy, and no cooldown is
    /// active.
    /// </summary>
    public void generateBeat()
    {
        if (_beatGeneratedAllowed)
        {
            if (!isPause)
            {
                if (!isCrazy)
                {
                    if (!MusicStart)
                    {
                        MusicStart = true;
                    }
                    if (_elapsedGenerate <= 0 && !_isGenerated)
                    {

                        // With VelocityTime at zero or below, _isGenerated stays false, so the
                        // next beat spawns too.
                        if (GameValue.VelocityTime > 0)
                        {
                            _elapsedGenerate = -1;
                            _isGenerated = true;
                        }

                        // Picks a column other than the last one. With a single column the same
                        // column is kept.
                        if (_currentColumn == -1)
                        {
                            _currentColumn = UnityEngine.Random.Range(0, _columns);
                        }
                        else if (_columns > 1)
                        {
                            int temp = -1;
                            do
                            {
                                temp = UnityEngine.Random.Range(0, _columns);

                            } while (temp == _currentColumn);
                            _currentColumn = temp;
                        }

                        if (_currentFlow == -1)
                        {
                            // Random.Range with ints excludes the upper bound, so this picks an
                            // index from 0 to Count - 2.
                            _currentFlow = UnityEngine.Random.Range(0, FaceFlow.Count - 1);
                            _countFaceFlow = 0;
                        }

                        var faceAction = PoolManager.Pools[PoolTag.FaceAction].Spawn(SingletonMono<ObjectContainer>.Instance.importantPrefab.FaceAction).GetComponent<FaceAction>();
                        faceAction.transform.SetParent(player1.container.detect.transform);
                        // Converts the column start into local x. With a width of 1920, column 0
                        // lands at 62 - 480 + 130 = -288.
                        faceAction.transform.localPosition = new Vector3(_listColumn[_currentColumn] - (CanvasResize.Width / 4f) + 130, 0, 0);
                        faceAction.transform.localScale = Vector3.one;
                       


                        if (_currentFlow == -1)
                        {
                            _currentFlow = UnityEngine.Random.Range(0, FaceFlow.Count - 1);
                            _countFaceFlow = 0;
                        }

                        // Both players get the same action from the same flow step. Only player1's
                        // call passes true.
                        faceAction.Active(FaceFlow[_currentFlow][_countFaceFlow], true);
                        player1._listDetect.Add(faceAction);

                        //player2
                        faceAction = PoolManager.Pools[PoolTag.FaceAction].Spawn(SingletonMono<ObjectContainer>.Instance.importantPrefab.FaceAction).GetComponent<FaceAction>();
                        faceAction.transform.SetParent(player2.container.detect.transform);
                        faceAction.transform.localPosition = new Vector3(_listColumn[_currentColumn] - (CanvasResize.Width / 4f) + 130, 0, 0);
                        faceAction.transform.localScale = Vector3.one;


                        if (_currentFlow == -1)
                        {
                            _currentFlow = UnityEngine.Random.Range(0, FaceFlow.Count - 1);
                            _countFaceFlow = 0;
                        }

                        faceAction.Active(FaceFlow[_currentFlow][_countFaceFlow]);
                        player2._listDetect.Add(faceAction);
                        // Moves to the next step in the flow; after the last step a new flow is
                        // picked on the next spawn.
                        _countFaceFlow++;
                        if (_countFaceFlow >= FaceFlow[_currentFlow].Count)
                        {
                            _currentFlow = -1;
                            _countFaceFlow = 0;
                        }
                    }
                }
            }
        }
    }

    private bool _hasInitGoCrazy = false;
    /// <summary>
    /// Schedules a crazy phase only if more than 60 seconds of the song remain. It starts 30 to 34
    /// s from now and ends 42 to 44 s from now, since the upper bounds are exclusive.
    /// </summary>
    public void goCrazy()
    {
        if (!_hasInitGoCrazy && (GameManager.CurrentSong.Duration - SingletonMono<SongManager>.Instance.GetCurrentTime()) > 60)
        {
            Invoke("CrazyFake", UnityEngine.Random.Range(30, 35));
            Invoke("CrazyFakeEnd", UnityEngine.Random.Range(42, 45));
            _hasInitGoCrazy = true;
        }
    }


    /// <summary>
    /// If paused when the timer fires, the phase is skipped. isCrazy then stays false, so
    /// CrazyFakeEnd does nothing and no further phase is scheduled.
    /// </summary>
    void CrazyFake()
    {
        if (!isPause)
        {
            isCrazy = true;
            player1.CrazyFake();
            player2.CrazyFake();
            Singleton<FDPredict>.Instance.ResetCrazy();
            SingletonMono<SongManager>.Instance.DestroyAllListeners();
            SingletonMono<SongManager>.Instance.AddListener(player1.CrazyBeat);
            SingletonMono<SongManager>.Instance.AddListener(player2.CrazyBeat);
        }
    }

    void CrazyFakeEnd()
    {
        if (SingletonMono<DuelManager>.Instance.isCrazy == true)
        {
            SingletonMono<DuelManager>.Instance.isCrazy = false;
            player1.CrazyFakeEnd();
            player2.CrazyFakeEnd();
            // Normal beats resume 0.6 s after the players end their crazy state, and the next
            // phase is scheduled from the song time at that point.
            StartCoroutine(Supports.doSomething(0.6f, () =>
            {
                SingletonMono<SongManager>.Instance.DestroyAllListeners();
                SingletonMono<SongManager>.Instance.AddListener(generateBeat);
                _hasInitGoCrazy = false;
                goCrazy();
            }));
        }
    }

    public void EndSong()
    {
        StartCoroutine(checkFinish());

    }

    /// <summary>
    /// Polls every half second, while not paused, until both players have no pending actions. It
    /// then stops the beats, blocks input with the ignore panel and waits 2 s before disposing.
    /// </summary>
    IEnumerator checkFinish()
    {
        while (true)
        {
            if (!isPause)
            {
                if (player1._listDetect.Count > 0 || player2._listDetect.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    break;
                }
            }
            yield return null;
        }
        SingletonMono<SongManager>.Instance.DestroyAllListeners();
        IgnorePanel.Active();
        MusicStart = false;
        player1.CrazyStop(false);
        player2.CrazyStop(false);
        yield return new WaitForSeconds(2);
        goGameOver();
    }

    void goGameOver()
    {
        Dispose();
    }
}
