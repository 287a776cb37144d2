/*
 * Runs one round of a face-drawing game view. Online, it connects to a GameSparks realtime session
 * and sends keep-alives. In both modes, Update drives a timed face-detection progress bar,
 * followed by a 15-second drawing timer. When the timer ends, the painted face and plane render
 * textures are read back as PNG bytes. Online, these bytes are JSON-encoded and sent through a log
 * event request, and a drawing that arrives in a "confirm_draw_data" script message is shown by
 * SetAgain. Offline, SetAgain shows the player's own drawing. The flags isDetect and
 * isConnectedToRTSession link the realtime callbacks, Update and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Es.InkPainter;
using Es.InkPainter.Sample;
using Firebase.Analytics;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.RT;
using ImageAndVideoPicker;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each field holds a byte array that has already been serialized to JSON (Newtonsoft writes byte[]
/// as a base64 string), so the whole object is JSON nested inside JSON.
/// </summary>
[System.Serializable]
public class JsonDraw
{
    public string cacheByteFace;
    public string cacheBytePlane;
}

public class FaceDrawManager : BaseView
{
    private string host;

    private int port;

    private string accessToken;

    /// <summary>
    /// Seconds allowed before WaitingForConnection gives up. It is compared with
    /// connectionDuration, which accumulates Time.deltaTime.
    /// </summary>
    private const float connectionTimeOut = 30f;

    private float connectionDuration;

    /// <summary>
    /// Set to true only by OnRTReady(true). WaitingForConnection and CheckSendReadyRound both wait
    /// on it.
    /// </summary>
    private bool isConnectedToRTSession;

    private bool readyToStart;

    private ContactData data;

    [HideInInspector]
    public JsonDraw json_draw = new JsonDraw();

    [HideInInspector]
	public JsonDraw cache_json = new JsonDraw();

    private MultiplayerSessionState _currentState;

    public MousePainter MousePainter;

    public GameObject opponentface;

    public GameObject UIDraw;

    public GameObject UIResult;

    public GameObject UIFaceDraw;

    public GameObject UIDetect;

    public GameObject RootDraw;

    public Transform opponentresult;

    public Transform myresult;

    public bool isDetect;

    public bool isRunAnim;

    public Texture brushDraw;

    public Texture eraseDraw;

    /// <summary>
    /// Counts down from timeDraw, one step per second, in TimeGame.
    /// </summary>
    private int time;

    private const int timeDraw = 15;

    public Text TextTime;

    public Text TextTimeShowFace;

    public List<BrushColor> listBrushColor;

    /// <summary>
    /// Percent value advanced by HandleDetectFace. It also drives the progress bar scale and the
    /// label.
    /// </summary>
    public float progressDetectFace;

    public Text TextProgress;

    public RectTransform rectTransformProgress;

    public RectTransform rectTransformNoti;

    [Header("UI Edit")]
    public Button BtnUndo;

    public Button BtnRedo;

    public Button BtnPen;

    public Button BtnErase;

    public Slider sliderSize;

    public Image ImgBorderUndo;

    public Image ImgBorderRedo;

    public Image ImgBorderPen;

    public Image ImgBorderErase;

    public MeshRenderer opMesh;

    public MeshRenderer opPlaneMesh;

    public MeshAnimation meshAnimation;

    public BrushColor brushColorDefault;

    public Material materialCore;

    public GameObject gameObjectLocalImage;

    public GameObject gameObjectRemoteImage;

    public GameObject gameObjectLocalImageDetect;

    /// <summary>
    /// PNG bytes filled by SetByte (index 0 gives face, any other index gives plane) and then
    /// passed to SendTexture.
    /// </summary>
    private byte[] face;

    private byte[] plane;

    private UnityEvent OnSessionStateChanged = new UnityEvent();

    /// <summary>
    /// The setter does nothing when the value is unchanged. On a real change it clears the
    /// connection timer when entering Connecting, stores the value and fires OnSessionStateChanged.
    /// </summary>
    public MultiplayerSessionState CurrentState
    {
        get
        {
            return _currentState;
        }
        set
        {
            if (_currentState != value)
            {
                if (value == MultiplayerSessionState.Connecting)
                {
                    connectionDuration = 0f;
                }
                _currentState = value;
                OnSessionStateChanged.Invoke();
                Debug.Log("drawface Multiplayer Session State: " + value);
            }
        }
    }

    public void SendContactOpponent(ContactData data)
    {
        this.data = data;
    }

    public void OnTwilioFirstFrame()
    {
        Debug.Log("drawface On Twilio First frame");
    }

    /// <summary>
    /// Configure in ConnectToRTSession reads these fields, so this must run first.
    /// </summary>
    public void SetRTData(string h, int p, string token)
    {
        host = h;
        port = p;
        accessToken = token;
    }

    /// <summary>
    /// The state is set to Connecting before the coroutine starts. If it were not,
    /// WaitingForConnection would take its else branch, yield once and end without polling.
    /// </summary>
    public void ConnectToMultiplayerSession()
    {
        CurrentState = MultiplayerSessionState.Connecting;
        ConnectToRTSession();
        StartCoroutine(WaitingForConnection());
    }

    private void ConnectToRTSession()
    {
        isConnectedToRTSession = false;
        connectionDuration = 0f;
        Debug.Log("drawface Connecting to RTSession ...");
        // Registers connect, disconnect, ready and packet callbacks. Only the ready callback marks
        // the session as connected.
        GameSparksRTUnity.Instance.Configure(host, port, accessToken, delegate(int peerId)
        {
            OnRTPlayerConnect(peerId);
        }, delegate(int peerId)
        {
            OnRTPlayerDisconnect(peerId);
        }, delegate(bool ready)
        {
            OnRTReady(ready);
        }, delegate(RTPacket packet)
        {
            OnRTPacket(packet);
        });
        GameSparksRTUnity.Instance.Connect();
    }

    /// <summary>
    /// Polls once per frame. It ends either in Connected, or in ConnectError once more than 30
    /// seconds of frame time have passed.
    /// </summary>
    private IEnumerator WaitingForConnection()
    {
        if (CurrentState == MultiplayerSessionState.Connecting)
        {
            while (true)
            {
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
                    connectionDuration = 0f;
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

    private void OnRTPlayerConnect(int peerId)
    {
        Debug.Log("drawface OnRTPlayerConnect: peerId = " + peerId);
    }

    /// <summary>
    /// Waits until OnRTReady(true) has set the flag, then sends the ready-round opcode and invokes
    /// the optional callback.
    /// </summary>
    public IEnumerator CheckSendReadyRound(System.Action callback = null)
    {
        Debug.Log("Waiting RTSession connect ...");
        yield return new WaitUntil(() => isConnectedToRTSession == true);
        SendReadyRound();
        if (callback != null)
            callback();
        Debug.Log("Send Ready");
    }

    /// <summary>
    /// The state changes first, so listeners fire before the realtime session is closed and the
    /// view navigates away. The connection flags are cleared last.
    /// </summary>
    public void DisconnectFromMultiplayerSession()
    {
        Debug.Log(" facedraw Disconnect player from realtime session");
        CurrentState = MultiplayerSessionState.Disconnected;
        GameSparksRTUnity.Instance.Disconnect();
        Controller.Instance.GotoVideoConnect();
        isConnectedToRTSession = false;
        readyToStart = false;
    }

    private void OnRTPlayerDisconnect(int peerId)
    {

    }

    /// <summary>
    /// A false ready value changes nothing. A true value marks the session connected and restarts
    /// face detection.
    /// </summary>
    private void OnRTReady(bool ready)
    {
        Debug.Log("drawface OnRTReady: isReady=" + ready + " MyPeerId=" + GameSparksRTUnity.Instance.PeerId);
        if (ready)
        {
            isConnectedToRTSession = true;
            readyToStart = true;
            InitDetect();
        }
        else
        {
        }
    }

    /// <summary>
    /// The packet opcode is cast to StatusGamePlay. "start" shows detection again, "recive_replay"
    /// goes straight to InitGame and skips detection, and every other opcode is ignored.
    /// </summary>
    private void OnRTPacket(RTPacket pkt)
    {
        switch ((StatusGamePlay)pkt.OpCode)
        {
            case StatusGamePlay.start:
                InitDetect();
                break;
            case StatusGamePlay.recive_replay:
                InitGame();
                break;
            default:
                break;
        }
    }

    public void SendSkipTutorial()
    {
        // Every send in this group uses RELIABLE delivery. The two string variants store their
        // text under key 1 of the RTData.
        GameSparksRTUnity.Instance.SendData(13, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void SendReadyRound()
    {
        GameSparksRTUnity.Instance.SendData(1, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void SendReplay()
    {
        GameSparksRTUnity.Instance.SendData(11, GameSparksRT.DeliveryIntent.RELIABLE, new RTData(), 0);
    }

    public void SendInviteReplay(string str)
    {
        GameSparksRTUnity.Instance.SendData(15, GameSparksRT.DeliveryIntent.RELIABLE, new RTData().SetString(1u, str), 0);
    }

    public void SendJsonData(string str)
    {
        GameSparksRTUnity.Instance.SendData(17, GameSparksRT.DeliveryIntent.RELIABLE, new RTData().SetString(1u, str), 0);
    }

    /// <summary>
    /// Network listeners are added only when online, and OnRemoveEvent removes them under the same
    /// test. isOfline must keep the same value between the two calls for them to stay paired.
    /// </summary>
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        BtnRedo.onClick.AddListener(BtnRedo_Click);
        BtnUndo.onClick.AddListener(BtnUndo_Click);
        BtnErase.onClick.AddListener(BtnErase_Click);
        BtnPen.onClick.AddListener(BtnPen_Click);
        if (!FaceDrawGame.Instance.isOfline)
        {
            ScriptMessage.Listener += OnMesseageListener;
            VideoQuickMatchManager.Instance.OpponentDisconnectHandler.AddListener(OnOpponentDisconnectHandler);
        }
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        BtnRedo.onClick.RemoveListener(BtnRedo_Click);
        BtnUndo.onClick.RemoveListener(BtnUndo_Click);
        BtnErase.onClick.RemoveListener(BtnErase_Click);
        BtnPen.onClick.RemoveListener(BtnPen_Click);
        if (!FaceDrawGame.Instance.isOfline)
        {
            ScriptMessage.Listener -= OnMesseageListener;
            VideoQuickMatchManager.Instance.OpponentDisconnectHandler.RemoveListener(OnOpponentDisconnectHandler);
        }
    }

    /// <summary>
    /// On an opponent disconnect, this alerts the player, tears down the video connection and
    /// returns to matchmaking.
    /// </summary>
    private void OnOpponentDisconnectHandler()
    {
        Extension.ShowAlert("Opponent has left the conversation");
        SingletonComponent<TwilioController>.Instance.Disconnect();
        Controller.Instance.GotoFindMatch();
    }

    /// <summary>
    /// Activation and deactivation pair up: FaceCore is turned on or off, and when online the video
    /// stream is started or stopped.
    /// </summary>
    protected override void OnActive()
    {
        base.OnActive();
        SingletonComponent<FaceCore>.Instance.TurnOnFaceCore(0f);
        SingletonComponent<FaceCore>.Instance.PlayGame();
        if (!FaceDrawGame.Instance.isOfline)
        {
            SingletonComponent<TwilioController>.Instance.StartStream();
        }
    }

    protected override void OnDeactive()
    {
        base.OnDeactive();
        SingletonComponent<FaceCore>.Instance.TurnOffFaceCore();
        SingletonComponent<FaceCore>.Instance.StopGame();
        if (!FaceDrawGame.Instance.isOfline)
        {
            SingletonComponent<TwilioController>.Instance.StopStream();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (!FaceDrawGame.Instance.isOfline)
        {
            GameSparkController.Instance.UpdateStatus();
            VideoLocalManager.Instance.StopVideo();
        }
    }

    /// <summary>
    /// Only messages without errors whose ExtCode is "confirm_draw_data" are handled. Other codes
    /// fall through and are ignored.
    /// </summary>
    private void OnMesseageListener(ScriptMessage msg)
    {
        Debug.Log("mess: " + msg.JSONString);
        if (msg == null || msg.ExtCode == null)
        {
            Debug.LogError("Something wrong !!! GameSpark Message NULL ...");
            return;
        }
        if (!msg.HasErrors)
        {
            switch (msg.ExtCode)
            {
                case "confirm_draw_data":
                    HandleDrawMyFace(msg);
                    break;
            }
        }
    }

    /// <summary>
    /// Static BrushColor and BrushSize callbacks route UI selections into this view. Online,
    /// detection waits for OnRTReady after the connection starts. Offline, InitDetect runs at once.
    /// Garbage collection and asset unloading run after setup.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        BrushColor.ActionSelectBrushColor = delegate (BrushColor brush)
        {
            BtnSelectColor_Click(brush);
        };
        BrushSize.ActionSelectBrushSize = delegate (BrushSize brush)
        {
            BtnSelectSize_Click(brush);
        };
        UIResult.SetActive(false);
        UIDraw.SetActive(false);
        UIDetect.SetActive(true);
        RootDraw.SetActive(false);
        if (!FaceDrawGame.Instance.isOfline)
        {
            TwilioNative.TwilioSetVoiceEnabled(false);
        }
        SingletonComponent<FaceCore>.Instance.faceMeshAnimDetectFace1 = meshAnimation.GetComponent<MeshFilter>();
        SingletonComponent<FaceCore>.Instance.faceMeshAnimDetectFace2 = meshAnimation.meshAnimationHead.gameObject.GetComponent<MeshFilter>();
        if (!FaceDrawGame.Instance.isOfline)
        {
            SetRTData(FaceDrawGame.Instance.Host, FaceDrawGame.Instance.Port, FaceDrawGame.Instance.AccessToken);
            ConnectToRTSession();
            StartCoroutine(IE_KeepAlive());
        }
        else
        {
            InitDetect();
        }
        MousePainter.UnlockDraw();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Sends one keep-alive immediately, then another every five seconds for as long as the
    /// coroutine keeps running.
    /// </summary>
    private IEnumerator IE_KeepAlive()
    {
        VideoQuickMatchManager.Instance.SendKeepAlive();
        while (true)
        {
            yield return new WaitForSeconds(5);
            VideoQuickMatchManager.Instance.SendKeepAlive();
        }
    }

    /// <summary>
    /// Called every frame from Update while isDetect is true. Progress grows by 16 percent per
    /// second, so 100 is passed after about 6.25 seconds (at 60 fps, about 0.27 per frame). The
    /// mesh animation starts once progress reaches 20, about 1.25 seconds in, and isRunAnim stops
    /// it from restarting. The first frame after progress exceeds 100 shows success, clears
    /// isDetect and calls InitGame exactly once.
    /// </summary>
    public void HandleDetectFace()
    {
        if (progressDetectFace <= 100f)
        {
            progressDetectFace += Time.deltaTime * 16f;
            rectTransformProgress.transform.localScale = new Vector3(progressDetectFace / 100f, 1f, 1f);
            // The label truncates the value, so 99.9 shows as "99%".
            TextProgress.text = ((int)progressDetectFace).ToString() + "%";
            if (progressDetectFace >= 20f && isRunAnim)
            {
                StartCoroutine(meshAnimation.RunAnim());
                isRunAnim = false;
            }
        }
        else
        {
            TextProgress.text = "Detect Success";
            isDetect = false;
            InitGame();
        }
    }

    /// <summary>
    /// Switches to the drawing UI and resets the timer and the draw data. It restores the brush
    /// scale and rate that the slider gives at 0.5, and selects the default colour. Recording
    /// starts 12 seconds into the 15-second drawing phase.
    /// </summary>
    private void InitGame()
    {
        UIDetect.SetActive(false);
        UIFaceDraw.SetActive(true);
        RootDraw.SetActive(true);
        UIDraw.SetActive(true);
        UIResult.SetActive(false);
        time = timeDraw;
        json_draw = new JsonDraw();
        StartCoroutine(TimeGame());
        MousePainter.brush.Scale = 0.007f;
        MousePainter.rate = 7.5f;
        BtnSelectColor_Click(brushColorDefault);
        gameObjectLocalImage.SetActive(false);
        gameObjectRemoteImage.SetActive(false);
        gameObjectLocalImageDetect.SetActive(false);
        StartCoroutine(IE_RecorderVideo());
        TwilioNative.TwilioSetVoiceEnabled(false);
    }

    private IEnumerator IE_RecorderVideo()
    {
        yield return new WaitForSeconds(12);
        VideoLocalManager.Instance.StartVideo(GameType.FaceDraw);
    }

    /// <summary>
    /// Re-arms both flags, so Update resumes HandleDetectFace and the head animation can play
    /// again.
    /// </summary>
    private void InitDetect()
    {
        UIDetect.SetActive(true);
        isDetect = true;
        isRunAnim = true;
        gameObjectLocalImage.SetActive(false);
        gameObjectRemoteImage.SetActive(false);
        gameObjectLocalImageDetect.SetActive(true);
    }

    /// <summary>
    /// On accepting, the replay opcode is sent before the "accept" string.
    /// </summary>
    private void SendInviteYes()
    {
        SendReplay();
        SendInviteReplay("accept");
    }

    private void SendInviteNo()
    {
        SendInviteReplay("no");
    }

    /// <summary>
    /// Undo and redo only move the highlight border. They change no brush state.
    /// </summary>
    private void BtnUndo_Click()
    {
        ImgBorderUndo.gameObject.SetActive(true);
        ImgBorderRedo.gameObject.SetActive(false);
        ImgBorderPen.gameObject.SetActive(false);
        ImgBorderErase.gameObject.SetActive(false);
    }

    private void BtnRedo_Click()
    {
        ImgBorderUndo.gameObject.SetActive(false);
        ImgBorderRedo.gameObject.SetActive(true);
        ImgBorderPen.gameObject.SetActive(false);
        ImgBorderErase.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pen and erase differ only in the erase flag, the brush texture and which border is
    /// highlighted.
    /// </summary>
    private void BtnPen_Click()
    {
        ImgBorderUndo.gameObject.SetActive(false);
        ImgBorderRedo.gameObject.SetActive(false);
        ImgBorderPen.gameObject.SetActive(true);
        ImgBorderErase.gameObject.SetActive(false);
        MousePainter.erase = false;
        MousePainter.brush.BrushTexture = brushDraw;

    }

    private void BtnErase_Click()
    {
        ImgBorderUndo.gameObject.SetActive(false);
        ImgBorderRedo.gameObject.SetActive(false);
        ImgBorderPen.gameObject.SetActive(false);
        ImgBorderErase.gameObject.SetActive(true);
        MousePainter.erase = true;
        MousePainter.brush.BrushTexture = eraseDraw;
    }

    /// <summary>
    /// Picking a colour also puts the tool back into pen mode, so choosing a colour while erasing
    /// ends erasing. Only the chosen swatch's marker stays active.
    /// </summary>
    public void BtnSelectColor_Click(BrushColor brush)
    {
        for (int i = 0; i < listBrushColor.Count; i++)
        {
            listBrushColor[i].gameObjectActive.SetActive(false);
        }
        ImgBorderUndo.gameObject.SetActive(false);
        ImgBorderRedo.gameObject.SetActive(false);
        ImgBorderPen.gameObject.SetActive(true);
        ImgBorderErase.gameObject.SetActive(false);
        MousePainter.erase = false;
        MousePainter.brush.BrushTexture = brushDraw;
        MousePainter.brush.Color = brush.color;
        brush.gameObjectActive.SetActive(true);
    }

    /// <summary>
    /// Linear mapping from the slider value. At 0 it gives scale 0.002 and rate 2.5, at 1 it gives
    /// 0.012 and 12.5, and at 0.5 it gives 0.007 and 7.5, which are the InitGame defaults.
    /// </summary>
    public void SliderSize_Drag()
    {
        MousePainter.brush.Scale = 0.002f + 0.01f * sliderSize.value;
        MousePainter.rate = 2.5f + 10f * sliderSize.value;
    }

    /// <summary>
    /// Size buttons set only the brush scale. The paint rate keeps its previous value.
    /// </summary>
    public void BtnSelectSize_Click(BrushSize brush)
    {
        MousePainter.brush.Scale = brush.value_size;
    }

    /// <summary>
    /// Exiting is ignored while Constant.isFinding is true.
    /// </summary>
    public void BtnExitGame_Click()
    {
        if (!Constant.isFinding)
        {
            HandleDisconnect();
        }
    }

    public void BtnPlayAgain_Click()
    {
        SendInviteReplay("invite");
    }

    /// <summary>
    /// On success this logs the id from the ContactData stored by SendContactOpponent, not the id
    /// argument, then calls SaveHistory.
    /// </summary>
    public void SendRequestFriend(string id)
    {
        new LogEventRequest_friendRequest().Set_player_id(id).Send(delegate (LogEventResponse res)
        {
            if (res.HasErrors)
            {
                Debug.LogError(res.Errors.JSON);
            }
            else
            {
                Debug.Log("SendRequestFriend Success id: " + data.id);
                SaveHistory();
            }
        });
    }

    /// <summary>
    /// Unloads the FaceDraw scene, clears remote faces and leaves the realtime session. It then
    /// restores materialCore on both FaceCore meshes so the drawn textures no longer show.
    /// </summary>
    public void HandleDisconnect()
    {
        Debug.LogError("HandleDisconnect draw");
        SceneManager.UnloadSceneAsync("FaceDraw");
        SingletonComponent<FaceCore>.Instance.remoteFace.RemoveAll();
        GameSparksRTUnity.Instance.Disconnect();
        SingletonComponent<FaceCore>.Instance.faceMesh4Texture.GetComponent<MeshRenderer>().material = materialCore;
        SingletonComponent<FaceCore>.Instance.faceMesh4TexturePlane.GetComponent<MeshRenderer>().material = materialCore;
    }

    /// <summary>
    /// Decrements before each one-second wait, so the label shows 14 down to 0 over 15 waits.
    /// Drawing is then locked, both canvases are read back and the bytes are sent.
    /// </summary>
    private IEnumerator TimeGame()
    {
        while (time > 0)
        {
            time--;
            TextTime.text = time.ToString();
            yield return new WaitForSeconds(1f);
        }
        MousePainter.LockDraw();
        // The face mesh fills `face` through index 0, and the plane mesh fills `plane` through
        // index 1.
        SetByte(opMesh.GetComponent<InkCanvas>(), 0);
        SetByte(opPlaneMesh.GetComponent<InkCanvas>(), 1);
        SendTexture(face, plane);
    }

    /// <summary>
    /// Runs 11 one-second steps with a label counting 10 down to 0. It then stops recording, leaves
    /// the session (online) or goes home (offline), and restores the FaceCore materials.
    /// </summary>
    private IEnumerator TimeEndShowFace()
    {
        var timeShowFace = 11;
        while (timeShowFace > 0)
        {
            timeShowFace--;
            if (!FaceDrawGame.Instance.isOfline)
            {
                TextTimeShowFace.text = $"Join Face\nChat in\n<size=90>{timeShowFace}s</size>";
            }
            else
            {
                TextTimeShowFace.text = $"End game in\n<size=90>{timeShowFace}s</size>";
            }
            yield return new WaitForSeconds(1f);
        }
        VideoLocalManager.Instance.StopVideo();
        if (!FaceDrawGame.Instance.isOfline)
        {
            DisconnectFromMultiplayerSession();
        }
        else
        {
            Controller.Instance.GotoHomeScene();
        }
        SingletonComponent<FaceCore>.Instance.faceMesh4Texture.GetComponent<MeshRenderer>().material = materialCore;
        SingletonComponent<FaceCore>.Instance.faceMesh4TexturePlane.GetComponent<MeshRenderer>().material = materialCore;
    }

    /// <summary>
    /// Re-parents the opponent face under the result anchor with identity local position, rotation
    /// and scale.
    /// </summary>
    public void ShowOpponentResult()
    {
        opponentface.transform.SetParent(opponentresult);
        opponentface.transform.transform.localPosition = Vector3.zero;
        opponentface.transform.transform.localRotation = Quaternion.Euler(Vector3.zero);
        opponentface.transform.localScale = Vector3.one;
        opponentface.SetActive(true);
    }

    private void Update()
    {
        if (isDetect)
        {
            HandleDetectFace();
        }
    }

    /// <summary>
    /// Reverses SendTexture: each field is a JSON string of a byte array, and it is turned back
    /// into PNG bytes before display.
    /// </summary>
    public void HandleDrawMyFace(ScriptMessage msg)
    {
        byte[] faceByte = JsonConvert.DeserializeObject<byte[]>(msg.Data.GetString("cacheByteFace"));
        byte[] planeByte = JsonConvert.DeserializeObject<byte[]>(msg.Data.GetString("cacheBytePlane"));
        SetAgain(faceByte, planeByte);
    }

    /// <summary>
    /// These fields are filled lazily on the first SetByte call and kept afterwards.
    /// </summary>
    private Renderer renderer;
    private Material[] materials;
    private List<bool> foldOut;
    /// <summary>
    /// Makes sure the canvas has one PaintSet per material, then captures each painted main texture
    /// as PNG bytes into face or plane.
    /// </summary>
    void SetByte(InkCanvas ink, int index)
    {
        InkCanvas painter = ink;
        if (painter.paintSet == null)
            painter.paintSet = new List<InkCanvas.PaintSet>();


        if (renderer == null) renderer = painter.GetComponent<Renderer>();
        if (materials == null) materials = renderer.sharedMaterials;
        if (foldOut == null) foldOut = new List<bool>();


        // Pads the list with main-texture-only PaintSets until it matches the material count, or
        // trims the extra entries. In either case the fold-out flags are cleared.
        if (painter.paintSet.Count < materials.Length)
        {
            for (var i = painter.paintSet.Count; i < materials.Length; i++)
            {
                painter.paintSet.Add(new InkCanvas.PaintSet
                {
                    mainTextureName = "_MainTex",
                    normalTextureName = "_BumpMap",
                    heightTextureName = "_ParallaxMap",
                    useMainPaint = true,
                    useNormalPaint = false,
                    useHeightPaint = false,
                });
            }
            foldOut.Clear();
        }
        if (painter.paintSet.Count > materials.Length)
        {
            painter.paintSet.RemoveRange(materials.Length, painter.paintSet.Count - materials.Length);
            foldOut.Clear();
        }
        // Keeps foldOut as long as paintSet, with every new entry set to true.
        if (foldOut.Count < painter.paintSet.Count)
        {
            for (var i = foldOut.Count; i < painter.paintSet.Count; i++)
            {
                foldOut.Add(true);
            }
        }
        // Each PaintSet with a painted main texture overwrites the target array, so with several
        // materials the last one wins.
        for (var i = 0; i < painter.paintSet.Count; i++)
        {
            var paintSet = painter.paintSet[i];

            if (paintSet.paintMainTexture != null)
            {
                if (index == 0)
                {
                    this.face = SaveRenderTextureToPNG(paintSet.paintMainTexture);
                }
                else
                {
                    this.plane = SaveRenderTextureToPNG(paintSet.paintMainTexture);
                }
            }
        }
    }

    /// <summary>
    /// Copies the render texture, at its own size, into a new Texture2D through
    /// RenderTexture.active and encodes that copy as PNG. The render texture stays active after the
    /// call returns.
    /// </summary>
    private byte[] SaveRenderTextureToPNG(RenderTexture renderTexture)
    {
        Texture2D texture2D = new Texture2D(renderTexture.width, renderTexture.height);
        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0.0f, 0.0f, renderTexture.width, renderTexture.height), 0, 0);
        texture2D.Apply();
        return texture2D.EncodeToPNG();
    }

    /// <summary>
    /// Each byte array is first serialized to a JSON string, then wrapped in JsonDraw and
    /// serialized again. Online, the result goes to the current contact's id. Offline, the raw
    /// bytes are shown locally instead.
    /// </summary>
    void SendTexture(byte[] face, byte[] mesh)
    {
        string faceStr = JsonConvert.SerializeObject(face);
        string meshStr = JsonConvert.SerializeObject(mesh);
        var drawData = new JsonDraw { cacheByteFace = faceStr, cacheBytePlane = meshStr };
        var drawJson = JsonConvert.SerializeObject(drawData);
        if (!FaceDrawGame.Instance.isOfline)
        {
            GSRequestData json = new GSRequestData(drawJson);
            SendFaceDrawInfo(VideoQuickMatchManager.Instance.Contact.id, json);
        }
        else
        {
            SetAgain(face, mesh);
        }
    }

    /// <summary>
    /// If sending fails, this alerts the player, stops recording and leaves the session, which also
    /// navigates to the video-connect screen.
    /// </summary>
    public void SendFaceDrawInfo(string targetId, GSData json)
    {
        new LogEventRequest_sendFaceDrawData()
            .Set_targetId(targetId)
            .Set_draw_json(json)
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("send succesful wating another player....");
                }
                else
                {
                    Debug.LogError(response.Errors.JSON);
                    Extension.ShowAlert("Could not send your drawing");
                    VideoLocalManager.Instance.StopVideo();
                    DisconnectFromMultiplayerSession();
                }
            });
    }

    /// <summary>
    /// LoadImage resizes each 1024×1024 placeholder to the PNG's own size. Offline, the local and
    /// remote video images are hidden and the notification is pinned to the bottom-left corner at
    /// (150,150). Both textures go onto the FaceCore meshes' materials, and then the end countdown
    /// starts.
    /// </summary>
    void SetAgain(byte[] face, byte[] plane)
    {
        Texture2D textureFace = new Texture2D(1024, 1024);
        textureFace.LoadImage(face);
        Texture2D texturePlane = new Texture2D(1024, 1024);
        texturePlane.LoadImage(plane);
        UIDraw.SetActive(false);
        opponentface.SetActive(false);
        UIResult.SetActive(true);
        gameObjectLocalImage.SetActive(true);
        gameObjectRemoteImage.SetActive(true);
        gameObjectLocalImageDetect.SetActive(false);
        // Voice chat is re-enabled for the result screen only when online.
        if (!FaceDrawGame.Instance.isOfline)
        {
            TwilioNative.TwilioSetVoiceEnabled(true);
        }
        if (FaceDrawGame.Instance.isOfline)
        {
            gameObjectLocalImage.SetActive(false);
            gameObjectRemoteImage.SetActive(false);
            gameObjectLocalImageDetect.SetActive(true);
            rectTransformNoti.anchorMin = Vector2.zero;
            rectTransformNoti.anchorMax = Vector2.zero;
            rectTransformNoti.anchoredPosition = new Vector2(150, 150);
        }
        SingletonComponent<FaceCore>.Instance.TurnOnFaceCore(0f);
        SingletonComponent<FaceCore>.Instance.faceMesh4Texture.GetComponent<MeshRenderer>().material.mainTexture = textureFace;
        SingletonComponent<FaceCore>.Instance.faceMesh4TexturePlane.GetComponent<MeshRenderer>().material.mainTexture = texturePlane;
        StartCoroutine(TimeEndShowFace());
    }

    void SaveHistory()
    {
    }
}
