/*
 * Runs one FaceDance round, either offline or against a remote opponent over a GameSparks
 * real-time session. OnInit fits the canvas, then online it connects and starts keep-alives, while
 * offline it picks a fixed song; both paths call InitGame, which later runs InitData to load the
 * face preset and the music clip. Offline goes straight to GameReady. Online, StartGame messages
 * are resent until one arrives from the peer. GameReady plays the intro, then StartGame launches
 * the beat, crazy-phase and end-game timers. Detected face actions become points through the face
 * container or the crazy bar, and are sent to the peer, whose running total lands in otherScore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AudioVisualizer;
using DarkTonic.MasterAudio;
using DG.Tweening;
using GameSparks.RT;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FacedanceView : BaseView
{
    private const string MUSIC_PATH = "Music/";

    [SerializeField] private CanvasScaler canvasScaler;
    /// <summary>
    /// Spawns and scrolls this player's faces; it checks actions against them and raises
    /// OnMissBeat.
    /// </summary>
    [SerializeField] private FaceContainer contMe;
    [SerializeField] private Animator introAnimator;
    [SerializeField] private Animator crazyAnimator;

    /// <summary>
    /// Gameplay, crazy, intro and game-over visuals are switched by activating and deactivating
    /// these objects, with one shown at a time.
    /// </summary>
    [SerializeField] private GameObject gameplayAnimator,
        gameOverAnimator;

    [SerializeField] private Text userScoreText;
    /// <summary>
    /// Backing field; writing it directly, as StartGame does, skips the score animation that the
    /// UserScore setter triggers.
    /// </summary>
    private int userScore;

    /// <summary>
    /// Static, so one value is shared across instances; InitData, StartCrazyTime and
    /// DisconnectFromMultiplayerSession set it.
    /// </summary>
    public static bool isCrazy;

    public int UserScore
    {
        get { return userScore; }
        set
        {
            userScore = value;
            updateScore();
        }
    }

    [SerializeField] private GameObject resultWin, resultLose;
    [SerializeField] private Button skipBtn;

    /// <summary>
    /// Seconds between StartGame and the music starting.
    /// </summary>
    [SerializeField] private float delayMusic;
    /// <summary>
    /// Seconds InitGame waits before calling InitData.
    /// </summary>
    [SerializeField] private float timeToStart;

    [SerializeField] private ScoreEffect scoreEffect;
    [SerializeField] private CrazyEffect crazyEffect;

    [SerializeField] private GameObject _remotePlane;

    [SerializeField] private FaceDance_EndGamePanel _endGamePanel;

    private AudioClip _audioClip = null;

    public PanelWaveform waveform;

    private string songName;
    /// <summary>
    /// Latest running total reported by the opponent; each packet overwrites it rather than adding
    /// to it.
    /// </summary>
    private float otherScore;
    private int emo;
    private int position;

    private Transform canvasUIOverlay;

    public Text nameSongTxt;

    private FacedanceGame _game;
    /// <summary>
    /// Gates OnGrabDetectFaceHandler; true from StartGame until EndGame finishes.
    /// </summary>
    private bool isStartGame;

    private void Awake()
    {
        _game = FacedanceGame.Instance;
    }

    protected override void OnInit()
    {
        base.OnInit();
        scoreRect = userScoreText.GetComponent<RectTransform>();

        // Aspect is width over height. A 1080x1920 portrait screen gives 0.5625, which is below
        // 0.625, so the scaler matches width (0); wider screens match height (1).
        if (Camera.main.aspect > 0.625f) //960/1536
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }

        waveform.gameObject.SetActive(true);

        if (!_game.IsOffLine)
        {
            InitGame();

            // Host, port and token must be stored before ConnectToMultiplayerSession, because
            // ConnectToRTSession reads them.
            SetGameData(_game.NameSong, _game.Emo, _game.Pos);
            SetRTData(_game.Host, _game.Port, _game.AccessToken);
            ConnectToMultiplayerSession();

            StartCoroutine(IE_KeepAlive());
        }
        else
        {
            _remotePlane.gameObject.SetActive(false);

            // Offline uses preset 1, position 1 and index 4 of LIST_MUSICS, "Hiphop_Drift".
            emo = position = 1;
            songName = LIST_MUSICS[4];
            InitGame();
        }

        _endGamePanel.Hide();
    }

    /// <summary>
    /// Sends one keep-alive at once and then one every 5 seconds; it has no exit condition, so it
    /// runs as long as Unity keeps this component's coroutines alive.
    /// </summary>
    private IEnumerator IE_KeepAlive()
    {
        VideoQuickMatchManager.Instance.SendKeepAlive();
        while (true)
        {
            yield return new WaitForSeconds(5f);
            VideoQuickMatchManager.Instance.SendKeepAlive();
        }
    }

    /// <summary>
    /// Each subscription here has a matching removal in OnRemoveEvent; keep the two lists in step
    /// so handlers are not left attached.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        contMe.OnMissBeat += MissBeat;
        VideoQuickMatchManager.Instance.OpponentDisconnectHandler.AddListener(OnOpponentDisconnectHandler);
        SingletonComponent<FaceCore>.Instance.OnGrabDetectFaceHandler += OnGrabDetectFaceHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        contMe.OnMissBeat -= MissBeat;
        VideoQuickMatchManager.Instance.OpponentDisconnectHandler.RemoveListener(OnOpponentDisconnectHandler);
        SingletonComponent<FaceCore>.Instance.OnGrabDetectFaceHandler -= OnGrabDetectFaceHandler;
    }

    /// <summary>
    /// When the opponent leaves, the round is abandoned and the video call is dropped before
    /// returning to matchmaking.
    /// </summary>
    private void OnOpponentDisconnectHandler()
    {
        DisposeAudioClip();
        SingletonComponent<TwilioController>.Instance.Disconnect();
        Controller.Instance.GotoFindMatch();
    }

    protected override void OnActive()
    {
        base.OnActive();
        SingletonComponent<FaceCore>.Instance.TurnOnFaceCore(0.5f);
        SingletonComponent<FaceCore>.Instance.PlayGame();
        if (!_game.IsOffLine)
        {
            SingletonComponent<TwilioController>.Instance.StartStream();
        }
    }

    protected override void OnDeactive()
    {
        base.OnDeactive();
        SingletonComponent<FaceCore>.Instance.TurnOffFaceCore();
        SingletonComponent<FaceCore>.Instance.StopGame();
        if (!_game.IsOffLine)
        {
            SingletonComponent<TwilioController>.Instance.StopStream();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (!_game.IsOffLine)
        {
            GameSparkController.Instance.UpdateStatus();
        }

        VideoLocalManager.Instance.StopVideo();
    }

    /// <summary>
    /// Ignored before StartGame and after EndGame. In the crazy phase, each call feeds the bar by
    /// the current frame time when FaceCore reports a valid crazy action, and drains it otherwise;
    /// any positive amount the bar returns is added to the score and sent. Outside that phase,
    /// CheckAction reports the matched face index and its height.
    /// </summary>
    private void OnGrabDetectFaceHandler(FaceAction action)
    {
        if (!isStartGame) return;
        if (isCrazy)
        {
            if (SingletonComponent<FaceCore>.Instance.GetCrazy()) // check valid crazy action
            {
                int vl = crazyEffect.IncreaseBar(Time.deltaTime);
                if (vl > 0)
                {
                    UserScore += vl;
                    SendCrazyMsg(UserScore);
                }
            }
            else
            {
                crazyEffect.DecreaseBar(Time.deltaTime);
            }
        }
        else
        {
            int idx = -1;
            float pos = 0f;
            if (contMe.CheckAction(action, out idx, out pos))
            {
                ProcessScoreSystem(idx, pos);
            }
        }
    }

    public void SetGameData(string name, int type, int pos)
    {
        songName = name;
        emo = type;
        position = pos;
        // Underscores become spaces for display, for example "Epic_Hiphop" shows as "Epic Hiphop".
        nameSongTxt.text = name.Replace("_", " ");
    }

    /// <summary>
    /// Bands are checked from best to worst, and both bounds are inclusive, so a height exactly on
    /// a shared line counts as the higher band. A height below ACTIVE_LINE or above
    /// TOP_PERFECT_LINE adds nothing, but the eat message is still sent with the unchanged score.
    /// </summary>
    private void ProcessScoreSystem(int idx, float pos)
    {
        if (idx == -1) return;
        if (pos <= Constant.TOP_PERFECT_LINE && pos >= Constant.DOWN_PERFECT_LINE)
        {
            UserScore += scoreEffect.Perfect();
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.perfect_facedace);
        }
        else if (pos <= Constant.DOWN_PERFECT_LINE && pos >= Constant.EXCELLENT_LINE)
        {
            UserScore += scoreEffect.Excellent();
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.excellent_facedance);
        }
        else if (pos <= Constant.EXCELLENT_LINE && pos >= Constant.GREAT_LINE)
        {
            UserScore += scoreEffect.Great();
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.great_facedace);
        }
        else if (pos <= Constant.GREAT_LINE && pos >= Constant.ACTIVE_LINE)
        {
            UserScore += scoreEffect.Cool();
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.bad_facedance);
        }

        SendEatFaceMsg(idx, UserScore);
    }

    /// <summary>
    /// Raised by the face container; it only breaks the combo through scoreEffect and plays the bad
    /// sound, leaving the score unchanged.
    /// </summary>
    private void MissBeat()
    {
        scoreEffect.Miss();
        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.bad_facedance);
    }

    /// <summary>
    /// After timeToStart seconds, loads data and hides all three phase visuals. OnTwilioFirstFrame
    /// and CheckSendReadyRound also call this.
    /// </summary>
    public void InitGame()
    {
        GameUtils.RunDelay(this, () =>
        {
            InitData();
            gameplayAnimator.gameObject.SetActive(false);
            crazyAnimator.gameObject.SetActive(false);
            introAnimator.gameObject.SetActive(false);
        }, timeToStart);
    }

    /// <summary>
    /// Stops only the first sampler source, and only when it has a clip assigned.
    /// </summary>
    public void StopGame()
    {
        if (AudioSampler.instance.audioSources[0].clip != null)
        {
            AudioSampler.instance.audioSources[0].Stop();
        }
    }

    private void DisposeAudioClip()
    {
        if (_audioClip != null)
        {
        }
    }

    /// <summary>
    /// The clip loads asynchronously, so everything after this point runs later, from the LoadClip
    /// callback. Online, that callback starts the StartGame resend loop instead of starting play
    /// directly.
    /// </summary>
    public void InitData()
    {
        Debug.Log("facedance initData start");
        isCrazy = false;
        contMe.InitPresetData(songName, emo, position);
        LoadClip(songName, (autoClip) =>
        {
            _audioClip = autoClip;
            Debug.Log("LoadClip start name: " + songName);
            if (_game.IsOffLine)
            {
                GameReady();
            }
            else
            {
                StartCoroutine(SendStartCor());
                Debug.Log("LoadClip end");
            }
        });

        Debug.Log("facedance initData end");
    }

    /// <summary>
    /// The field and the label are zeroed before the UserScore write, so runScore later parses "0"
    /// from the label. The setter itself skips animation when the score is 0.
    /// </summary>
    public void StartGame()
    {
        TwilioNative.TwilioSetVoiceEnabled(false);

        userScore = 0;
        otherScore = 0;

        userScoreText.text = userScore.ToString();
        scoreEffect.ResetCombo();
        crazyEffect.ResetFillbar();
        UserScore = 0;

        contMe.StartBeat();
        StartCoroutine(StartCrazyTime());
        StartCoroutine(EndGame());

        PlayMusic(delayMusic);

        isStartGame = true;

        VideoLocalManager.Instance.StartVideo(GameType.FaceDance);
    }

    /// <summary>
    /// A null clip, such as one that failed to load, leaves the round silent without any error.
    /// </summary>
    private void PlayMusic(float delay = 0f)
    {
        if (_audioClip != null)
        {
            AudioSampler.instance.audioSources[0].clip = _audioClip;
            Debug.Log("Play AudioClip " + _audioClip.name + "/" + delay);
            if (delay > 0f)
            {
                GameUtils.RunDelay(this, () => { AudioSampler.instance.audioSources[0].Play(); }, delay);
            }
            else
            {
                AudioSampler.instance.audioSources[0].Play();
            }
        }
    }

    private static string[] LIST_MUSICS = new string[]
    {
        "A_Trap",
        "EDM_2",
        "Epic_Hiphop",
        "Gangsta_Hiphop_808",
        "Hiphop_Drift",
        "Inspired_Eletronic",
        "Modern_Uplifting",
        "Powerful_Rock",
        "Really_Powerful",
        "The_Dubsteps",
        "This_Is_Dubstep_1",
        "This_Is_Dubstep_2",
        "Workout"
    };

    /// <summary>
    /// Timeline measured from StartGame: the crazy phase begins after TIME_START_CRAZY seconds and
    /// lasts CRAZY_DURATION seconds. Whatever is left in the bar is credited when it ends.
    /// </summary>
    private IEnumerator StartCrazyTime()
    {
        yield return new WaitForSeconds(Constant.TIME_START_CRAZY);

        isCrazy = true;

        SingletonComponent<FaceCore>.Instance.StartCrazyPhase();

        ShowUiCrazy();
        contMe.HideFaceInCrazyTime();

        yield return new WaitForSeconds(Constant.CRAZY_DURATION);

        int remainScore = crazyEffect.GetLastCrazy();
        if (remainScore > 0)
        {
            UserScore += remainScore;
            SendCrazyMsg(UserScore);
        }

        HideUiCrazy();

        isCrazy = false;
    }

    /// <summary>
    /// Waits for the length of the intro's current clip on layer 0, then hides the intro and starts
    /// play, both at the same moment.
    /// </summary>
    public void GameReady()
    {
        gameplayAnimator.gameObject.SetActive(false);
        crazyAnimator.gameObject.SetActive(false);
        introAnimator.gameObject.SetActive(true);
        AnimatorClipInfo[] clipInfo = introAnimator.GetCurrentAnimatorClipInfo(0);
        float time = clipInfo[0].clip.length;
        GameUtils.RunDelay(this, () => { HideIntro(); }, time);
        GameUtils.RunDelay(this, () => { StartGame(); }, time);
        waveform.Reset();
    }

    public void HideIntro()
    {
        gameplayAnimator.gameObject.SetActive(true);
        introAnimator.gameObject.SetActive(false);
        userScoreText.gameObject.SetActive(true);
    }

    private void ShowUiCrazy()
    {
        gameplayAnimator.gameObject.SetActive(false);
        crazyAnimator.gameObject.SetActive(true);
    }

    private void HideUiCrazy()
    {
        gameplayAnimator.gameObject.SetActive(true);
        crazyAnimator.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fires GAME_TIME seconds after StartGame. A tie counts as a win. Offline, the end panel
    /// appears 3 s later, showing the score and the loaded clip's name.
    /// </summary>
    private IEnumerator EndGame()
    {
        yield return new WaitForSeconds(Constant.GAME_TIME);

        DisposeAudioClip();

        Debug.LogError("gameover score : UserScore : " + UserScore);
        Debug.LogError("gameover score : otherScore : " + otherScore);

        if (!_game.IsOffLine)
        {
            if (UserScore >= otherScore)
            {
                resultWin.SetActive(true);
                resultLose.SetActive(false);
            }
            else
            {
                resultWin.SetActive(false);
                resultLose.SetActive(true);
            }
        }

        SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.clap);

        waveform.Reset();

        SendEndMsg();
        ShowGameOver();
        isStartGame = false;

        VideoLocalManager.Instance.StopVideo();

        if (_game.IsOffLine)
        {
            GameUtils.RunDelay(this, () =>
            {
                _endGamePanel.Show(UserScore, _audioClip.name);
            }, 3f);
        }
    }

    private void ShowGameOver()
    {
        AudioSampler.instance.audioSources[0].Stop();
        gameplayAnimator.gameObject.SetActive(false);
        userScoreText.gameObject.SetActive(false);
        gameOverAnimator.gameObject.SetActive(true);
    }

    private RectTransform scoreRect;

    /// <summary>
    /// Only positive scores animate. DOKill(true) completes any running scale tweens, so rapid
    /// gains restart a single pulse instead of stacking. A count-up that is already running is
    /// flagged to recompute its step instead of being started again.
    /// </summary>
    public void updateScore()
    {
        if (userScore > 0)
        {
            scoreRect.DOKill(true);
            scoreRect.DOScale(1.2f, 0.2f);
            scoreRect.DOScale(1, 0.25f).SetDelay(0.2f);
            if (!_isScoreRunning)
            {
                StartCoroutine(runScore());
            }
            else
            {
                _isScoreUpdated = true;
            }
        }
    }

    private bool _isScoreRunning;
    private bool _isScoreUpdated;

    /// <summary>
    /// Counts the label up by 5% of the gap per frame, for example from 0 to 200 with a step of 10
    /// over 20 frames. The step stays fixed unless updateScore flags a new total. The loop ends
    /// once the shown value reaches the score, and then writes the exact value.
    /// </summary>
    IEnumerator runScore()
    {
        _isScoreRunning = true;
        float shownScore = float.Parse(userScoreText.text);
        float step = (userScore - shownScore) * 50 / 1000f;

        while (true)
        {
            if (_isScoreUpdated)
            {
                _isScoreUpdated = false;
                step = (userScore - shownScore) * 50 / 1000f;
            }

            shownScore += step;
            userScoreText.text = shownScore.ToString("N0");
            if (shownScore >= userScore)
            {
                userScoreText.text = userScore.ToString("N0");
                break;
            }

            yield return null;
        }

        _isScoreUpdated = false;
        _isScoreRunning = false;
        yield return null;
    }

    public void LoadClip(string fileName, Action<AudioClip> onLoadingCompleted)
    {
        StartCoroutine(LoadClipCoroutine(fileName, onLoadingCompleted));
    }

    /// <summary>
    /// Loads "Music/" plus the file name from Resources; the callback receives null if the asset is
    /// missing or is not an AudioClip.
    /// </summary>
    private IEnumerator LoadClipCoroutine(string file, Action<AudioClip> onLoadingCompleted)
    {
        ResourceRequest request = Resources.LoadAsync(MUSIC_PATH + file, typeof(AudioClip));
        yield return request;
        if (onLoadingCompleted != null) onLoadingCompleted(request.asset as AudioClip);
    }

    #region Network handler

    /// <summary>
    /// Packet op codes. EatFace carries the face index under key 1 and the score under key 2;
    /// CrazyScore carries the score under key 1.
    /// </summary>
    public enum FaceDanceMessage : int
    {
        StartGame = 100,
        EatFace = 101,
        CrazyScore = 102,
        EndGame = 103,
        PlayAgain = 104,
        DenyPlay = 105
    }

    public void OnTwilioFirstFrame()
    {
        Debug.Log("facedance On Twilio First frame");
        InitGame();
    }

    /// <summary>
    /// Stores the opponent's running total; the face index is carried in the packet alongside it.
    /// </summary>
    public void HandleEatFace(int idx, int score)
    {
        otherScore = score;
    }

    public void HandleCrazy(int score)
    {
        otherScore = score;
    }

    #endregion

    #region ReadyNetwork

    /// <summary>
    /// The setter acts only on an actual change. Entering Connecting restarts the timeout clock,
    /// and listeners are notified after the new state is stored.
    /// </summary>
    public MultiplayerSessionState CurrentState
    {
        get => _currentState;
        set
        {
            if (_currentState != value)
            {
                if (value == MultiplayerSessionState.Connecting)
                {
                    connectionDuration = 0;
                }

                _currentState = value;
                if (OnSessionStateChanged != null)
                {
                    OnSessionStateChanged.Invoke();
                }

                Debug.Log($"facedance Multiplayer Session State: {value.ToString()}");
            }
        }
    }

    /// <summary>
    /// Seconds WaitingForConnection waits before reporting ConnectError.
    /// </summary>
    const float connectionTimeOut = 30f;

    //UnityEvent events---
    private UnityEvent OnSessionStateChanged = new UnityEvent();

    private float connectionDuration;
    private bool isConnectedToRTSession;

    //Matched Users Readiness---
    public bool readyToStart = false;
    private MultiplayerSessionState _currentState;

    #region Main Process

    public void DisconnectFromMultiplayerSession()
    {
        Debug.Log(" facedance Disconnect player from realtime session");

        CurrentState = MultiplayerSessionState.Disconnected;
        GameSparksRTUnity.Instance.Disconnect();

        StopGame();
        if (waveform.gameObject.activeSelf)
        {
            waveform.gameObject.SetActive(false);
        }

        connectionDuration = 0;
        isConnectedToRTSession = false;
        readyToStart = false;
        isCrazy = false;
    }

    /// <summary>
    /// The state must be Connecting before WaitingForConnection starts, because that coroutine
    /// polls only in that state.
    /// </summary>
    public void ConnectToMultiplayerSession()
    {
        Debug.Log("ncl facedance ConnectToMultiplayerSession");
        CurrentState = MultiplayerSessionState.Connecting;

        ConnectToRTSession();
        StartCoroutine(WaitingForConnection());
    }

    string host;
    int port;
    string accessToken;

    public void SetRTData(string h, int p, string token)
    {
        host = h;
        port = p;
        accessToken = token;
    }

    void ConnectToRTSession()
    {
        isConnectedToRTSession = false;
        connectionDuration = 0;

        Debug.Log("facedance Connecting to RTSession ...");

        // Registers this view's four handlers for peer connect, peer disconnect, readiness and
        // incoming packets.
        GameSparksRTUnity.Instance.Configure(host,
            port,
            accessToken,
            OnRTPlayerConnect,
            OnRTPlayerDisconnect,
            OnRTReady,
            OnRTPacket
        );

        GameSparksRTUnity.Instance.Connect();
    }

    /// <summary>
    /// Polls once per frame. It moves to Connected when OnRTReady has set the flag, or to
    /// ConnectError after 30 accumulated seconds, whichever comes first.
    /// </summary>
    IEnumerator WaitingForConnection()
    {
        if (CurrentState == MultiplayerSessionState.Connecting)
        {
            while (true)
            {
                yield return null;

                if (isConnectedToRTSession)
                {
                    CurrentState = MultiplayerSessionState.Connected;
                    connectionDuration = 0f;
                    break;
                }

                connectionDuration += Time.deltaTime;
                if (connectionDuration > connectionTimeOut)
                {
                    CurrentState = MultiplayerSessionState.ConnectError;
                    connectionDuration = 0;
                    break;
                }
            }
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Waits until OnRTReady has reported ready, then starts InitGame and runs the optional
    /// callback.
    /// </summary>
    public IEnumerator CheckSendReadyRound(Action callback = null)
    {
        Debug.Log("Waiting RTSession connect ...");
        yield return new WaitUntil(() => isConnectedToRTSession == true);
        InitGame();
        if (callback != null) callback();
        Debug.Log("Send Ready");
    }

    void OnRTPlayerConnect(int peerId)
    {
        Debug.Log($"facedance OnRTPlayerConnect: peerId = {peerId}");
    }

    void OnRTPlayerDisconnect(int peerId)
    {
        Debug.Log($"facedance OnRTPlayerDisconnect: peerId = {peerId}");
    }

    void OnRTReady(bool ready)
    {
        Debug.Log($"facedance OnRTReady: isReady={ready} MyPeerId={GameSparksRTUnity.Instance.PeerId}");
        if (ready)
        {
            isConnectedToRTSession = true;
            readyToStart = true;
        }
    }

    /// <summary>
    /// The op code is cast straight to the enum; values outside it match no case and are ignored.
    /// </summary>
    void OnRTPacket(RTPacket pkt)
    {
        FaceDanceMessage msg = (FaceDanceMessage)pkt.OpCode;
        Debug.LogError(msg);
        switch (msg)
        {
            case FaceDanceMessage.StartGame:
            {
                Debug.Log("facedance recv start game");
                // Handshake: each side resends StartGame every 2 s. The first one received while
                // still ready clears the flag, which ends the resend loop, replies once so the
                // peer can start too, and begins the intro. Later copies are ignored.
                if (readyToStart)
                {
                    readyToStart = false;
                    SendStartMsg();
                    GameReady();
                }
            }
                break;
            case FaceDanceMessage.EatFace:
            {
                // GetInt returns a nullable value, and .Value is read directly.
                int idx = pkt.Data.GetInt(1).Value;
                int score = pkt.Data.GetInt(2).Value;
                HandleEatFace(idx, score);
            }
                break;
            case FaceDanceMessage.CrazyScore:
            {
                int score = pkt.Data.GetInt(1).Value;
                HandleCrazy(score);
            }
                break;
            // After a 7 s game-over display, restores voice, leaves the real-time session and
            // returns to the video connection.
            case FaceDanceMessage.EndGame:
            {
                readyToStart = false;
                Debug.Log("facedance recv end game");
                //end game
                GameUtils.RunDelay(this, () =>
                {
                    gameOverAnimator.gameObject.SetActive(false);
                    TwilioNative.TwilioSetVoiceEnabled(true);
                    DisconnectFromMultiplayerSession();
                    Controller.Instance.GotoVideoConnect();
                }, 7f);
            }
                break;
            case FaceDanceMessage.PlayAgain:
            {
                Debug.Log("facedance recv Play Again");
            }
                break;
            case FaceDanceMessage.DenyPlay:
            {
                Debug.Log("facedance recv DenyPlay");
            }
                break;
        }
    }

    #endregion

    #region Facedance Streaming
    /// <summary>
    /// Every send below returns at once when offline; otherwise it goes reliably to all active
    /// peers.
    /// </summary>
    public void SendStartMsg()
    {
        if (_game.IsOffLine)
        {
            return;
        }
        GameSparksRTUnity.Instance.SendData((int)FaceDanceMessage.StartGame, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(),
            GameSparksRTUnity.Instance.ActivePeers.ToArray());
    }

    /// <summary>
    /// Waits 2 s before each send and rechecks readyToStart before the next send.
    /// </summary>
    private IEnumerator SendStartCor()
    {
        while (readyToStart)
        {
            yield return new WaitForSeconds(2f);
            SendStartMsg();
        }
    }

    public void SendEatFaceMsg(int idx, int score)
    {
        if (_game.IsOffLine)
        {
            return;
        }
        GameSparksRTUnity.Instance.SendData((int)FaceDanceMessage.EatFace, GameSparksRT.DeliveryIntent.RELIABLE,
            new RTData().SetInt(1, idx).SetInt(2, score),
            GameSparksRTUnity.Instance.ActivePeers.ToArray());
    }

    public void SendCrazyMsg(int score)
    {
        if (_game.IsOffLine)
        {
            return;
        }
        GameSparksRTUnity.Instance.SendData((int)FaceDanceMessage.CrazyScore, GameSparksRT.DeliveryIntent.RELIABLE, new RTData().SetInt(1, score),
            GameSparksRTUnity.Instance.ActivePeers.ToArray());
    }

    public void SendEndMsg()
    {
        if (_game.IsOffLine)
        {
            return;
        }
        GameSparksRTUnity.Instance.SendData((int)FaceDanceMessage.EndGame, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(),
            GameSparksRTUnity.Instance.ActivePeers.ToArray());
    }

    public void SendPlayAgainMsg()
    {
        if (_game.IsOffLine)
        {
            return;
        }
        GameSparksRTUnity.Instance.SendData((int)FaceDanceMessage.PlayAgain, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(),
            GameSparksRTUnity.Instance.ActivePeers.ToArray());
    }

    public void SendDenyPlayMsg()
    {
        if (_game.IsOffLine)
        {
            return;
        }
        GameSparksRTUnity.Instance.SendData((int)FaceDanceMessage.DenyPlay, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(),
            GameSparksRTUnity.Instance.ActivePeers.ToArray());
    }

    #endregion

    #endregion
}
