/*
 * Runs a two-player word game over a GameSparks real-time session, with Twilio voice. SetRTData
 * supplies the connection details, and ConnectToMultiplayerSession connects and waits up to 30 s;
 * incoming packets then start, score, end or replay the round. GetDataFromServer sets each
 * player's role: PLAYER_1 sees the word, and PLAYER_2 spells it from shuffled letter buttons and
 * sends a score packet for each word it completes. A robot Animator cycles through the server's
 * move list while a 60 s countdown runs per word. The round ends when a player holds voice during
 * anim_2 or at the end of move 3, or when the countdown reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using GameSparks.RT;
using GameSparks.Core;
public class SchoolCheaterManager : MonoBehaviour
{
    /// <summary>
    /// The first Awake sets this; any later copy destroys itself, and KillGame checks it before
    /// tearing the scene down.
    /// </summary>
    public static SchoolCheaterManager Instance { get; private set; }

    private string host;
    private int port;
    private string accessToken;
    private const float connectionTimeOut = 30.0f;
    /// <summary>
    /// Counts seconds of Time.deltaTime inside WaitingForConnection and is set back to zero on
    /// entering Connecting, on success and on timeout.
    /// </summary>
    private float connectionDuration = 0.0f;
    private bool isConnectedToRTSession = false;
    private bool readyToStart = false;

    private UnityEvent OnSessionStateChanged = new UnityEvent();
    private ContactData data;

    public bool isVoice;
    public bool isGameOver;
    public int indexAnimation;
    private int score;
    private int highScore;
    private int teacherDerection;
    /// <summary>
    /// Seconds left for the current word. FakeTime counts it down, and each completed word sets it
    /// back to 60.
    /// </summary>
    private int time;
    private string keyWord;
    private InfoSchoolCheaterFromServer data_info;
    private InfoSchoolCheaterFromServer data_info_gameover;
    /// <summary>
    /// Letter buttons in board order; ActiveCharacter fills the first keyword-length of them.
    /// </summary>
    public List<Character> list_character;
    /// <summary>
    /// Buttons pressed for the current word, in press order, so BtnClear_Click can undo the last
    /// one.
    /// </summary>
    public List<Character> list_character_remove;
    public Text TextResult;
    public Text TextScore;
    public Text TextTime;
    public GameObject PanelResult;
    public Button BtnClear;
    public Button BtnVoice;
    public SlotPlay SlotPlay;
    public PopupScore PopupScore;
    public GameObject SchoolCheaterUI;
    public GameObject model3d;
    public TextMesh name_player_1;
    public TextMesh name_player_2;
    public Animator animatorRobot;
    /// <summary>
    /// Robot move numbers; PlayAnimRobot plays the state "anim_" plus the number, so move 2 plays
    /// anim_2.
    /// </summary>
    public List<int> listDetect;
    public SkinnedMeshRenderer skinnedMeshRenderer;
    public Material materialDetect;
    public Material materialNormal;
    private Coroutine coroutineDelaySyncGame;
    public Image imgVoiceMe;
    public Image imgVoiceOpponent;
    private bool isSync;
    private SyncGameData syncGameData = new SyncGameData();

    private MultiplayerSessionState _currentState;
    public MultiplayerSessionState CurrentState
    {
        get { return _currentState; }
        set
        {
            // Only a real change notifies listeners, so setting the same state twice fires once.
            // Entering Connecting restarts the timeout clock.
            if (_currentState != value)
            {
                if (value == MultiplayerSessionState.Connecting)
                {
                    connectionDuration = 0;
                }
                _currentState = value;
                OnSessionStateChanged.Invoke();
                Debug.Log("facedance Multiplayer Session State: " + value);
            }
        }
    }

    public void SendContactOpponent(ContactData data)
    {
        this.data = data;
    }

    public void OnTwilioFirstFrame()
    {
        Debug.Log("facedance On Twilio First frame");
    }

    public void SetRTData(string h, int p, string token)
    {
        host = h;
        port = p;
        accessToken = token;
    }

    /// <summary>
    /// Call SetRTData first, because ConnectToRTSession passes host, port and token to GameSparks
    /// as they are.
    /// </summary>
    public void ConnectToMultiplayerSession()
    {
        CurrentState = MultiplayerSessionState.Connecting;
        ConnectToRTSession();
        StartCoroutine(WaitingForConnection());
    }

    void ConnectToRTSession()
    {
        isConnectedToRTSession = false;
        connectionDuration = 0f;
        Debug.Log("facedance Connecting to RTSession ...");

        // Through these callbacks the session reports back: OnRTReady sets isConnectedToRTSession,
        // and OnRTPacket drives the game.
        GameSparksRTUnity.Instance.Configure(host, port, accessToken, OnRTPlayerConnect, OnRTPlayerDisconnect, OnRTReady, OnRTPacket);
        GameSparksRTUnity.Instance.Connect();
    }

    /// <summary>
    /// Checks once per frame. It switches to Connected as soon as OnRTReady reports ready, or to
    /// ConnectError once more than 30 s of frame time have passed. If the state isn't Connecting
    /// when it starts, it yields one frame and ends.
    /// </summary>
    IEnumerator WaitingForConnection()
    {
        if (CurrentState == MultiplayerSessionState.Connecting)
        {
            while (true)
            {
                if (isConnectedToRTSession)
                {
                    CurrentState = MultiplayerSessionState.Connected;
                    connectionDuration = 0;
                    break;
                }
                connectionDuration += Time.deltaTime;
                if (connectionDuration > connectionTimeOut)
                {
                    CurrentState = MultiplayerSessionState.ConnectError;
                    connectionDuration = 0;
                    break;
                }
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
    }

    void OnRTPlayerConnect(int peerId)
    {
        Debug.Log("facedance OnRTPlayerConnect: peerId = " + peerId);
    }

    void OnRTPlayerDisconnect(int peerId)
    {
        Debug.Log("schoolcheater OnRTPlayerDisconnect: peerId = " + peerId);
        Debug.Log("ncl schoolcheater OnRTPlayerDisconnect");
        // A peer leaving ends the game for this player: an alert, then the same teardown as the
        // Back button.
        Extension.ShowAlert("Opponent has disconnect");
        KillGame();
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
        }
    }

    void OnRTReady(bool ready)
    {
        Debug.Log("facedance OnRTReady: isReady=" + ready + " MyPeerId=" + GameSparksRTUnity.Instance.PeerId);
        if (ready)
        {
            isConnectedToRTSession = true;
            readyToStart = true;
        }
        else
        {
        }
    }

    /// <summary>
    /// Only the op code is used; no case reads the packet's data.
    /// </summary>
    void OnRTPacket(RTPacket pkt)
    {
        switch (pkt.OpCode)
        {
            case (int)StatusGamePlay.start:
                {
                    InitGame();
                }
                break;

            case (int)StatusGamePlay.recive_send_voice:
                {
                    imgVoiceOpponent.enabled = true;
                }
                break;

            case (int)StatusGamePlay.recive_stop_voice:
                {
                    imgVoiceOpponent.enabled = false;
                }
                break;

            case (int)StatusGamePlay.recive_score:
                {
                    // Only PLAYER_1 advances here, since PLAYER_2 already advanced in
                    // BtnCharacter_Click before sending. Example: at score 2, the packet raises
                    // score to 3 and shows questionResult[3].
                    if(data_info.MyInfo.slotPlay == (int)SlotPlay.PLAYER_1)
                    {
                        score += 1;
                        TextScore.text = score.ToString();
                        keyWord = data_info.questionResult[score];
                        TextResult.text = keyWord;
                        time = 60;
                        TextTime.text = time.ToString();
                    }
                }
                break;

            case (int)StatusGamePlay.recive_gameover:
                {
                    // The guard stops a second game over when this side has already ended the
                    // round itself.
                    if (!isGameOver)
                    {
                        isGameOver = true;
                        isVoice = false;
                        BtnVoice.interactable = false;
                        BtnClear.interactable = false;
                        StopCoroutineFakeTime();
                        RobotDetect();
                        TwilioNative.TwilioSetVoiceEnabled(true);
                    }
                }
                break;

            case (int)StatusGamePlay.recive_replay:
                {
                    // score must be 0 before GetDataFromServer, which takes questionResult[score]
                    // as the first word. data_info_gameover must already hold the data stored by
                    // GetNewDataFromServer.
                    score = 0;
                    GetDataFromServer (data_info_gameover);
                    InitGame();
                }
                break;
            case (int)StatusGamePlay.recive_tutorial:
                break;
        }
    }

    public void SendSkipTutorial() 
    {
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_tutorial, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }
    public void SendReadyRound()
    {
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.ready_round, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void SendPenMovement(Vector3 pos)
    {
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_tutorial, GameSparksRT.DeliveryIntent.UNRELIABLE_SEQUENCED, new RTData().SetVector3((uint)StatusGamePlay.send_tutorial,pos), 0);
    }

    public void SendVoice()
    {
        TwilioNative.TwilioSetVoiceEnabled(true);
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_send_voice, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void StopVoice()
    {
        TwilioNative.TwilioSetVoiceEnabled(false);
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_stop_voice, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    /// <summary>
    /// Only the spelling player reports points. The packet carries no score; the partner adds one.
    /// </summary>
    public void SendScore()
    {
        if (data_info.MyInfo.slotPlay == (int)SlotPlay.PLAYER_2)
        {
            GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_score, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
        }
    }

    public void SendGameover()
    {
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_gameover, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void SendReplay()
    {
        GameSparksRTUnity.Instance.SendData((int)StatusGamePlay.send_replay, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void SendSync(string str)
    {
    }

    void Awake()
    {
        // A second manager destroys its whole GameObject immediately, leaving the first one as
        // Instance.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    private void Start()
    {
        // The game stays hidden until InitGame calls ShowScene. GamePlayPlane's sorting order is
        // raised to 6 here, and HandleDisconnect puts it back to 0.
        HideScene();
        var gamePlayPlane = GameObject.Find("GamePlayPlane");
        gamePlayPlane.SetActive(true);
        gamePlayPlane.GetComponent<Canvas>().sortingOrder = 6;
    }

    /// <summary>
    /// Plays listDetect as an endless cycle, waiting out each clip before the next move. The last
    /// entry is never played: with 4 entries it runs indexes 0, 1, 2 and wraps to 0, and with 0 or
    /// 1 entries the loop never starts. Only StopCoroutineAnimRobot or the catch on move 3 ends it.
    /// </summary>
    public IEnumerator PlayAnimRobot()
    {
        while (indexAnimation < listDetect.Count - 1)
        {
            // While syncGameData.isSync is set, the move starts at normalized time timeAnim and
            // the wait is timeEndAnim instead of the clip length. This lasts for one move only,
            // because isSync is cleared below.
            if (syncGameData != null && syncGameData.isSync)
            {
                animatorRobot.Play("anim_" + listDetect[indexAnimation], -1, syncGameData.timeAnim);
            }
            else
            {
                animatorRobot.Play("anim_" + listDetect[indexAnimation], -1, 0);
            }

            // wait for 1 frame, before reading the info
            yield return new WaitForEndOfFrame();
            if (syncGameData != null && syncGameData.isSync)
            {
                syncGameData.isSync = false;
                yield return new WaitForSeconds(syncGameData.timeEndAnim);
            }
            else
            {
                yield return new WaitForSeconds(animatorRobot.GetCurrentAnimatorClipInfo(0)[0].clip.length);
            }
            // Move 3 is checked only after its clip has finished. A player still holding voice at
            // that point is caught, the round ends, and SendGameover tells the other side.
            if (listDetect[indexAnimation] == 3)
            {
                if (isVoice)
                {
                    isGameOver = true;
                    BtnVoice.interactable = false;
                    BtnClear.interactable = false;
                    LockCharacter();
                    TwilioNative.TwilioSetVoiceEnabled(true);
                    StopCoroutineFakeTime();
                    RobotDetect();
                    SendGameover();
                    break;
                }
            }
            indexAnimation++;
            if (indexAnimation == listDetect.Count - 1)
            {
                indexAnimation = 0;
            }
        }
    }

    private void Update()
    {
        // Checked every frame: holding voice during the first 55% of anim_2 ends the round at
        // once. Example: a 2 s clip is dangerous for its first 1.1 s.
        if (animatorRobot.GetCurrentAnimatorStateInfo(0).IsName("anim_2"))
        {
            if (animatorRobot.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.55f)
            {
                if (isVoice)
                {
                    isVoice = false;
                    isGameOver = true;
                    BtnVoice.interactable = false;
                    BtnClear.interactable = false;
                    LockCharacter();
                    TwilioNative.TwilioSetVoiceEnabled(true);
                    RobotDetect();
                    SendGameover();
                }
            }
        }

        if (isSync)
        {
            if (!animatorRobot.GetCurrentAnimatorStateInfo(0).IsName("anim_3"))
            {
                if (animatorRobot.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.2f)
                {
                    isSync = false;
                    CallSyncGame();
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            isSync = true;
        }
        
        if (Input.GetKeyDown(KeyCode.H))
        {
            isSync = false;
        }
    }

    void CallSyncGame()
    {
        var sendContent = JsonConvert.SerializeObject(new SyncGameData
        {
            time = time,
            indexAnim = indexAnimation,
            nameAnim = animatorRobot.GetCurrentAnimatorClipInfo(0)[0].clip.name,
            timeAnim = animatorRobot.GetCurrentAnimatorStateInfo(0).normalizedTime
        });

        SendSync(sendContent);
    }

    IEnumerator DelaySyncGame(RTPacket pkt)
    {
        syncGameData = JsonConvert.DeserializeObject<SyncGameData>(pkt.Data.GetString(1));
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(1 - syncGameData.timeAnim);
        time = syncGameData.time;
        TextTime.text = time.ToString();
        indexAnimation = syncGameData.indexAnim;
        syncGameData.timeEndAnim = (1f - syncGameData.timeAnim);
        syncGameData.isSync = true;
        StopCoroutineAnimRobot();
        coroutineDetect = StartCoroutine(PlayAnimRobot());
    }

    void LockCharacter()
    {
        for (int i = 0; i < list_character.Count; i++)
        {
            list_character[i].Disable();
        }
    }

    /// <summary>
    /// Freezes the robot and stops the move cycle, then hands off to AnimDetect. It leaves the
    /// countdown coroutine alone.
    /// </summary>
    void RobotDetect()
    {
        animatorRobot.speed = 0;
        StopCoroutineAnimRobot();
        StartCoroutine(AnimDetect());
    }
    /// <summary>
    /// Handle of the running PlayAnimRobot, kept so a new round or a catch can stop the old cycle
    /// before another one starts.
    /// </summary>
    Coroutine coroutineDetect;
    void StopCoroutineAnimRobot()
    {
        if (coroutineDetect != null)
        {
            StopCoroutine(coroutineDetect);
            coroutineDetect = null;
        }
    }

    Coroutine coroutineFakeTime;
    void StopCoroutineFakeTime()
    {
        if (coroutineFakeTime != null)
        {
            StopCoroutine(coroutineFakeTime);
            coroutineFakeTime = null;
        }
    }

    /// <summary>
    /// Swaps the two materials 8 times, 0.1 s per swap, so the flashing lasts 1.6 s and ends on
    /// materialDetect. It then keeps the larger of the best and current scores and opens the popup,
    /// with replay wired to BtnPlayAgain_Click.
    /// </summary>
    private IEnumerator AnimDetect()
    {  
        for (int i = 0; i < 8; i++)
        {
            skinnedMeshRenderer.material = materialNormal;
            yield return new WaitForSeconds(0.1f);
            skinnedMeshRenderer.material = materialDetect;
            yield return new WaitForSeconds(0.1f);
        }
        highScore = highScore > score ? highScore : score;
        PopupScore.ShowResult(score, highScore, BtnPlayAgain_Click);
    }

    void HideScene()
    {
        model3d.gameObject.SetActive(false);
        SchoolCheaterUI.gameObject.SetActive(false);
    }

    void ShowScene()
    {
        model3d.gameObject.SetActive(true);
        SchoolCheaterUI.gameObject.SetActive(true);
    }

    void ResetGame()
    {
        isVoice = false;
        isGameOver = false;
        time = 60;
        score = 0;
        indexAnimation = 0;
        animatorRobot.speed = 1;
        TextTime.text = time.ToString();
        list_character_remove.Clear();
        TextScore.text = score.ToString();
        BtnVoice.interactable = true;
        BtnClear.interactable = true;
        imgVoiceMe.enabled = false;
        imgVoiceOpponent.enabled = false;
        TwilioNative.TwilioSetVoiceEnabled(false);
    }

    /// <summary>
    /// ResetGame sets time to 60 and score to 0 before the new countdown and move cycle start. The
    /// old coroutines are stopped first, so a replay doesn't run two countdowns or two cycles.
    /// </summary>
    public void InitGame()
    {
        ShowScene();
        ResetGame();
        StopCoroutineAnimRobot();
        StopCoroutineFakeTime();
        skinnedMeshRenderer.material = materialNormal;
        coroutineFakeTime = StartCoroutine(FakeTime());
        coroutineDetect = StartCoroutine(PlayAnimRobot());
    }

    /// <summary>
    /// Stores the next round's data for recive_replay and copies this session's best score into it,
    /// so the replay's GetDataFromServer doesn't lower highScore.
    /// </summary>
    public void GetNewDataFromServer(InfoSchoolCheaterFromServer infoFromServer)
    {
        Debug.LogError(JsonUtility.ToJson(infoFromServer));
        data_info_gameover = new InfoSchoolCheaterFromServer();
        data_info_gameover = infoFromServer;
        data_info_gameover.MyInfo.highScore = highScore;
    }

    /// <summary>
    /// Precondition: questionResult has an entry at index score, and for PLAYER_2 list_character
    /// has at least as many buttons as the word has letters.
    /// </summary>
    public void GetDataFromServer(InfoSchoolCheaterFromServer infoFromServer)
    {
        data_info = new InfoSchoolCheaterFromServer();
        data_info = infoFromServer;
        listDetect.Clear();
        listDetect = new List<int>();
        listDetect = infoFromServer.teacherMove;
        keyWord = infoFromServer.questionResult[score];
        SlotPlay = (SlotPlay)infoFromServer.MyInfo.slotPlay;
        highScore = infoFromServer.MyInfo.highScore;
        // PLAYER_1 only reads the word, so the answer panel and clear button are hidden. PLAYER_2
        // gets the letters shuffled onto buttons and an empty answer line.
        if (SlotPlay == SlotPlay.PLAYER_1)
        {
            TextResult.text = keyWord;
            PanelResult.SetActive(false);
            BtnClear.gameObject.SetActive(false);
        }
        else
        {
            ActiveCharacter();
            PanelResult.SetActive(true);
            BtnClear.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Ticks once a second, so after a reset to 60 the label shows 59 right away. At zero it ends
    /// the round and opens the popup directly, without the robot flash.
    /// </summary>
    IEnumerator FakeTime()
    {
        while (time > 0)
        {
            time -= 1;
            TextTime.text = time.ToString();
            yield return new WaitForSeconds(1);
        }
        isGameOver = true;
        SendGameover();
        StopCoroutineAnimRobot();
        StopCoroutineFakeTime();
        animatorRobot.speed = 0;
        highScore = highScore > score ? highScore : score;
        PopupScore.ShowResult(score, highScore, BtnPlayAgain_Click);
    }

    /// <summary>
    /// Clears the answer, hides every button and re-enables it, then deals the word's letters in
    /// random order onto buttons 0, 1, 2 and so on. Example: for "CAT" with random picks 1, 1, 0,
    /// the buttons show A, T, C. Buttons past the word's length stay hidden.
    /// </summary>
    void ActiveCharacter()
    {
        string str = keyWord;
        int random;
        int index = 0;
        TextResult.text = string.Empty;
        for (int i = 0; i < list_character.Count; i++)
        {
            list_character[i].Disable();
        }
        for (int i = 0; i < list_character.Count; i++)
        {
            list_character[i].Btn.interactable = true;
            list_character[i].Text.color = Color.black;
        }
        while (str.Length > 0)
        {
            random = Random.Range(0, str.Length);
            list_character[index].Active(str[random]);
            str = str.Remove(random, 1);
            index++;
        }
    }

    /// <summary>
    /// One start per press, and only while the button is enabled; every game-over path disables it.
    /// </summary>
    public void BtnVoice_Down()
    {
        if (!isVoice && BtnVoice.interactable)
        {
            isVoice = true;
            imgVoiceMe.enabled = true;
            SendVoice();
        }
    }

    public void BtnVoice_Up()
    {
        // After game over, releasing the button is ignored, so the voice state set when the round
        // ended stays in place.
        if (!isGameOver && BtnVoice.interactable)
        {
            isVoice = false;
            imgVoiceMe.enabled = false;
            StopVoice();
        }
    }

    /// <summary>
    /// Get disables the pressed button, so it can't be used again for this word unless it is
    /// cleared. On a full match, questionResult[score] read after the increment is the next word,
    /// so words go in order 0, 1, 2.
    /// </summary>
    public void BtnCharacter_Click(Character character)
    {
        list_character_remove.Add(character);
        TextResult.text += character.Get();
        if (TextResult.text == keyWord)
        {
            SendScore();
            score += 1;
            TextScore.text = score.ToString();
            keyWord = data_info.questionResult[score];
            ActiveCharacter();
            time = 60;
            TextTime.text = time.ToString();
            list_character_remove.Clear();
        }
    }

    /// <summary>
    /// Works as a stack: the last letter and the last pressed button are removed together, and that
    /// button is turned back on. An empty answer does nothing.
    /// </summary>
    public void BtnClear_Click()
    {
        if (!string.IsNullOrEmpty(TextResult.text))
        {

            TextResult.text = TextResult.text.Remove(TextResult.text.Length - 1);
            list_character_remove[list_character_remove.Count - 1].Btn.interactable = true;
            list_character_remove[list_character_remove.Count - 1].Text.color = Color.black;
            list_character_remove.Remove(list_character_remove[list_character_remove.Count - 1]);
        }
    }

    public void BtnPlayAgain_Click()
    {
        SendReplay();
    }

    public void HandleDisconnect()
    {
        SceneManager.UnloadSceneAsync("SchoolCheater");
        var gamePlayPlane = GameObject.Find("GamePlayPlane");

        gamePlayPlane.GetComponent<Canvas>().sortingOrder = 0;

        TwilioController.Instance.Disconnect();

        FaceCore.Instance.remoteFace.RemoveAll();
    }

    /// <summary>
    /// Does nothing while Constant.isFinding is set. Otherwise it unloads the SchoolCheater scene,
    /// disconnects Twilio and removes the remote faces.
    /// </summary>
    public void KillGame()
    {
        if (!Constant.isFinding)
        {
            if(Instance != null)
            {
                HandleDisconnect();
            }
        }
    }

    void OnDestroy()
    {
    }
}

/// <summary>
/// Per-player part of the round data: slotPlay chooses the role, and highScore sets the starting
/// best score.
/// </summary>
public class PlayerInfoSchoolCheaterFromServer
{
    public int slotPlay;
    public string displayName;
    public int highScore;
}

/// <summary>
/// A snapshot of the countdown and the robot's place in its moves. timeAnim is Animator normalized
/// time, and while isSync is set PlayAnimRobot starts from timeAnim and waits timeEndAnim seconds.
/// </summary>
public class SyncGameData
{
    public int time;
    public int indexAnim;
    public string nameAnim;
    public float timeAnim;
    public float timeEndAnim;
    public bool isSync = false;
}
