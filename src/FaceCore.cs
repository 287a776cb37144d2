/*
 * Drives the device camera and the native face tracker. Start copies the streaming assets into a
 * writable folder, initialises both native trackers there and launches the RunFaceCore polling
 * coroutine. The camera and face-core toggles gate that loop, which refreshes the camera texture
 * on each grabbed frame. When a filter, emoji or game is active, the loop also pulls the tracked
 * mesh and pose into FaceData and applies them to the face meshes and to localFace. UpdateAction
 * reduces head pose and mouth opening to a FaceAction, runs the crazy-phase counters and raises
 * OnGrabDetectFaceHandler at most once per configured delay. Emoji and filters share localFace: an
 * emoji takes the filter off until its wait ends, then the stored filter index is restored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Video;

public class FaceCore : SingletonComponent<FaceCore>
{
	[Header("Local Camera Setting")]
	public Material frameMaterial;
	public Transform videoQuad;

	[Header("Face Object")]
	public GameObject faceMesh4AnimObj;
	public SkinnedMeshRenderer faceMesh4Anim;
	public Animator faceMeshAnimationController;
	public MeshFilter faceMesh4Texture;
    public MeshFilter faceMesh4TexturePlane;
    public MeshFilter faceMeshWithUV4Texture;
	public FaceObject localFace;
	public FaceObject remoteFace;

	[Header("Face Detect For FaceDraw")]
	public MeshFilter faceMeshAnimDetectFace1;
	public MeshFilter faceMeshAnimDetectFace2;

	[Header("Image Capturer")]
	public ImageCapturer capturer;

	/// <summary>
	/// LocalTracker fills this on each tracked frame; the vertices, triangles, translation and
	/// rotation read afterwards all come from that same call.
	/// </summary>
	private FaceData _faceData = new FaceData();
	public FaceData faceData { get { return _faceData; } }

    private Texture2D frameTexture;

	/// <summary>
	/// Reset to COUNT whenever no face is tracked, so COUNT acts as the no-action value; lastAction
	/// only changes during a crazy phase.
	/// </summary>
	public FaceAction currentAction;
	public FaceAction lastAction;

	private int texWidth = 512;
	private int texHeight = 512;

	private int frameWidth;
	private int frameHeight;

	/// <summary>
	/// Crazy-phase counters: sameCounter counts consecutive frames with an unchanged action and
	/// noneCounter counts frames with no action. Either reaching its limit of 20 clears isCrazy.
	/// </summary>
	private int noneCounter = 0;
	private int sameCounter = 0;
	/// <summary>
	/// Minimum seconds between OnGrabDetectFaceHandler events, set by TurnOnFaceCore; with 0 an
	/// event is raised on every tracked frame.
	/// </summary>
	private float timeDelayGrabDetect = 0f;

	private const int NONE_LIMIT = 20;
	private const int SAME_LIMIT = 20;

	private bool isCrazyPhase = false;

	private bool _isTurnOnFaceCore = false;
	public bool isTurnOnFaceCore { get { return _isTurnOnFaceCore; } }

	private bool _isTurnOnCamera = false;

	public bool IsInitialized { get; private set; }
	public int CurrentFilter { get { return _currentFilter; } }

	private bool isCrazy = false;

	[HideInInspector]
	public bool isHasFaceDetect = false;
	public event Action<FaceAction> OnGrabDetectFaceHandler;

	private bool inGame;

	// Use this for initialization
	void Start() 
	{
        Constant.InitConstant();
		// In the editor no native plugin is initialised and RunFaceCore never starts, yet
		// IsInitialized still reports true.
		if (Application.isEditor)
		{
			IsInitialized = true;
			return;
		}

		// The streaming assets path is replaced right away, so the native trackers are pointed at
		// a folder under persistentDataPath, created if missing.
		var sPath = Application.streamingAssetsPath;
		{
			sPath = Application.persistentDataPath + "/StreamingAssets";
			if (!Directory.Exists(sPath))
			{
				Directory.CreateDirectory(sPath);
			}
		}
		Debug.Log("Persistent Streaming Asset Path: " + sPath);

		{
			BetterStreamingAssets.Initialize();

			Debug.Log("Init BetterStreamingAssets");

			// Every bundled streaming asset is copied into that folder, overwriting earlier
			// copies, before the trackers are initialised, so the path given to InitTracker holds
			// real files.
			var fileList = BetterStreamingAssets.GetFiles(@"/");
			if (fileList == null)
			{
				Debug.Log("No File Found");
			}
			else
			{
				Debug.Log("List File: " + fileList.Length);
				var index = 1;
				foreach (var file in fileList)
				{
					Debug.Log("File: " + (index++) + " = " + file);
					var bytes = BetterStreamingAssets.ReadAllBytes(file);
					File.WriteAllBytes(sPath + "/" + file, bytes);
				}
			}
		}

		// Order matters here: environment preparation and Init run before either tracker is
		// created, and the coroutine starts only after both trackers exist.
		FaceCorePlugin.PrepareAndroidEnvironmentIfNeeded();
		FaceCorePlugin.Init();
        FaceCorePlugin.InitTracker (sPath, "visagepath", "banudapath");
		TwilioNative.TwilioInitTracker(sPath, "visagepath", "banudapath", false);

        StartCoroutine(RunFaceCore());

		IsInitialized = true;

		Debug.Log("Facecore Initialized");
	}

	public void TurnOnCamera()
	{
        // The guard keeps repeated calls from reopening the camera. The immediate refresh creates
        // and binds the frame texture before the first grabbed frame.
        if (_isTurnOnCamera)
        {
            return;
        }
        _isTurnOnCamera = true;
        FaceCorePlugin.OpenCamera(0, true);
        RefreshLocalCameraImage();
	}

	public void TurnOffCamera()
	{
        // Closing is skipped when the camera is already off, so TurnOffFaceCore can be called
        // repeatedly.
        if (!_isTurnOnCamera)
        {
            return;
        }
        _isTurnOnCamera = false;
        FaceCorePlugin.CloseCamera();
	}

	private float timeDelta = 0f;
	public void TurnOnFaceCore(float timeDelay = 0f)
	{
		_isTurnOnFaceCore = true;
		timeDelayGrabDetect = timeDelay;
		// Starting timeDelta now makes the first grab-detect event wait the full delay: with
		// timeDelay 2 at Time.time 10, the first event fires on a tracked frame at 12 or later.
		timeDelta = Time.time;
		isHasFaceDetect = false;
		Debug.Log("Turn On FaceCore");
		// The flags are set even in the editor, but no camera is opened there.
		if (Application.isEditor) return;

		TurnOnCamera();
	}

	public void TurnOffFaceCore()
	{
		_isTurnOnFaceCore = false;
		isHasFaceDetect = false;
		Debug.Log("Turn Off FaceCore");

        TurnOffCamera();
	}

	private int _currentFilter = 0;
	private bool _useFilter = false;

	public void UseFilter (int index = 0)
	{
        // ClearFilter zeroes _currentFilter first, so UseFilter(0) leaves no filter active. A
        // non-zero index is stored so TurnOnFilter can restore it later.
        ClearFilter();
        if (index != 0)
        {
            _currentFilter = index;
        }

        if (_currentFilter != 0)
        {
            _useFilter = true;
            localFace.AddEffect(index.ToString());
        }
	}

	public void ThrowSnowBall()
	{
		var snowBall = Instantiate(snowBallMovement, Vector3.zero, Quaternion.identity, transform);
		snowBall.gameObject.SetActive(true);
		snowBall.transform.localScale = Vector3.one;
		snowBall.gameObject.SetActive(true);
		snowBall.ThrowSnowBall();
	}

	/// <summary>
	/// Unlike ClearFilter, this keeps _currentFilter so TurnOnFilter can bring the same filter
	/// back; RemoveAll also resets every saved slot in PlayerPrefs.
	/// </summary>
	public void TurnOffFilter()
	{
		_useFilter = false;
		localFace.RemoveAll();
	}

	public void TurnOnFilter()
	{
		if (_currentFilter > 0)
		{
			_useFilter = true;
			localFace.AddEffect(_currentFilter.ToString());
		}
	}

	public void ClearFilter()
	{
		_useFilter = false;
        _currentFilter = 0;
		localFace.RemoveAll();
	}

	private bool _useEmoji = false;

	private Coroutine _waitEndOfAnimation;
	/// <summary>
	/// Holds the emoji for at least three seconds. After one frame it waits three 1-second steps,
	/// then up to two more while the given state is Idle, so the wait is capped at five seconds
	/// before the filter returns.
	/// </summary>
	private IEnumerator TE_WaitEndOfAnimation(AnimatorStateInfo animatorStateInfo)
	{
		int count = 0;

		// Wait frame to true play animation state
		yield return null;

		while (count < 3) {
			yield return new WaitForSeconds (1.0f);
			count++;
		}

		while (animatorStateInfo.IsName("Idle") && count < 5) {
			yield return new WaitForSeconds (1.0f);
			count++;
		}

		_useEmoji = false;
		TurnOnFilter();
	}

    public void PlayEmoji(string name)
    {
        // The filter is taken off while the emoji plays, and _useEmoji keeps RunFaceCore tracking
        // so the animated mesh follows the head.
        TurnOffFilter();
        _useEmoji = true;

		// The lambda handed to GameUtils.RunDelay with 0.2 sets the trigger and stops any earlier
		// wait coroutine, so only the latest emoji decides when the filter returns. Names without
		// a case play no sound.
		GameUtils.RunDelay (this, () => {
			faceMeshAnimationController.SetTrigger(name);

			if (_waitEndOfAnimation != null)
			{
				StopCoroutine(_waitEndOfAnimation);
			}
			_waitEndOfAnimation = StartCoroutine(TE_WaitEndOfAnimation(faceMeshAnimationController.GetCurrentAnimatorStateInfo(0)));

			if (name != null) {
				switch (name) {
				case "mat_cuoi_mo_mat":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.laugh1_emoji);
					break;
				case "mat_trai_tim":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.heart_emoji);
					break;
				case "mat_hon_trai_tim":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.kiss_emoji);
					break;
				case "mat_nhuon_may":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.eyebrow_emoji);
					break;
				case "mat_cuoi_tit_mat":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.laugh1_emoji);
					break;
				case "mat_nheo_mat":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.eye_emoji);
					break;
				case "mat_cuoi":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.laugh2_emoji);
					break;
				case "mat_khoc":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.sad_emoji);
					break;
				case "mat_say_hello":
				case "mat_go_kieng":
					SoundManager.instance.PlaySound (SoundManager.AUDIOLIST.say_hello);
					break;
				}
			}
		}, 0.2f);
    }

	/// <summary>
	/// Keeps tracking and UpdateAction running even when neither a filter nor an emoji is active.
	/// </summary>
	bool _playGame = false;
    public void PlayGame()
    {
        _playGame = true;
    }

    public void StopGame()
    {
        _playGame = false; 
    }

    IEnumerator RunFaceCore()
    {
        while (true)
        {
			// Polled every 0.01 s, which in practice means at most once per rendered frame;
			// GrabFrame is called on every pass, even while the camera flag is off.
			yield return new WaitForSeconds (0.01f);
            if (FaceCorePlugin.GrabFrame() && _isTurnOnCamera)
			{
                int textureWidth, textureHeight;
				int trackingState;
                int trackingScale;
                FaceCorePlugin.GetNativeFaceDetection(out trackingState, out textureWidth, out textureHeight, out trackingScale);

                // Tracking states above 1000, or a switched-off face core, take the no-face path:
                // every face mesh is hidden and the action resets to COUNT, while the camera image
                // keeps updating.
                if (trackingState > 1000 || !isTurnOnFaceCore)
				{
					RefreshLocalCameraImage();
					faceMesh4Texture.gameObject.SetActive(false);
					localFace.gameObject.SetActive(false);
					faceMesh4Anim.gameObject.SetActive(false);
					faceMesh4AnimObj.SetActive(false);
					if (faceMeshAnimDetectFace1 != null) { faceMeshAnimDetectFace1.gameObject.SetActive(false); }
					if (faceMeshAnimDetectFace2 != null) { faceMeshAnimDetectFace2.gameObject.SetActive(false); }
					localFace.gameObject.SetActive(false);
					currentAction = FaceAction.COUNT;
					isHasFaceDetect = false;
				}
				else
				{
					isHasFaceDetect = true;
					// Tracker data is only pulled when something uses it. Otherwise the frame just
					// refreshes the camera image and skips the mesh and action updates.
					if (_useFilter || _useEmoji || _playGame)
					{
						FaceCorePlugin.UpdateTracker();
						RefreshLocalCameraImage();
						faceData.LocalTracker();

						if (_useEmoji)
						{
							faceMesh4Anim.gameObject.SetActive(true);
							// The emoji mesh is rebuilt from the tracked geometry each frame so
							// the animation sits on the current face.
							faceMesh4Anim.sharedMesh.vertices = faceData.vertices;
							faceMesh4Anim.sharedMesh.triangles = faceData.triangles;
							faceMesh4Anim.sharedMesh.uv = faceData.uvs;
							faceMesh4AnimObj.SetActive(true);
							faceMesh4AnimObj.transform.localPosition = faceData.translation;
							faceMesh4AnimObj.transform.localRotation = Quaternion.Euler(faceData.rotation);
						}
						else
						{
							faceMesh4Anim.gameObject.SetActive(false);
							faceMesh4AnimObj.SetActive(false);
						}
					}
					else
					{
						RefreshLocalCameraImage();
						continue;
					}

					faceMesh4Texture.gameObject.SetActive(true);
					faceMesh4Texture.mesh.vertices = faceData.vertices;
					faceMesh4Texture.mesh.triangles = faceData.triangles;
					// UVs come from a separate reference mesh. Its uv array must have as many
					// entries as faceData has vertices, since Unity rejects a uv array of a
					// different length.
					faceMesh4Texture.mesh.uv = faceMeshWithUV4Texture.mesh.uv;
					faceMesh4Texture.gameObject.transform.localPosition = faceData.translation;
					faceMesh4Texture.gameObject.transform.localRotation = Quaternion.Euler(faceData.rotation);
					// The two detect meshes are optional; when assigned, they copy the same
					// geometry and pose.
					if (faceMeshAnimDetectFace1 != null)
					{
						faceMeshAnimDetectFace1.gameObject.SetActive(true);
						faceMeshAnimDetectFace1.mesh.vertices = faceData.vertices;
						faceMeshAnimDetectFace1.mesh.triangles = faceData.triangles;
						faceMeshAnimDetectFace1.transform.localPosition = faceData.translation;
						faceMeshAnimDetectFace1.transform.localRotation = Quaternion.Euler(faceData.rotation);
					}
					if (faceMeshAnimDetectFace2 != null)
					{
						faceMeshAnimDetectFace2.gameObject.SetActive(true);
						faceMeshAnimDetectFace2.mesh.vertices = faceData.vertices;
						faceMeshAnimDetectFace2.mesh.triangles = faceData.triangles;
						faceMeshAnimDetectFace2.transform.localPosition = faceData.translation;
						faceMeshAnimDetectFace2.transform.localRotation = Quaternion.Euler(faceData.rotation);
					}
					localFace.gameObject.SetActive(true);
					localFace.UpdateData(faceData.translation, faceData.rotation);

					// Rotation x is passed as the up/down angle and y as the left/right angle.
					UpdateAction(faceData.rotation.x, faceData.rotation.y, faceData.rotation.z);
				}
            }
        }
    }

	public void StartCrazyPhase()
	{
		noneCounter = 0;
		sameCounter = 0;
        isCrazyPhase = true;
		isCrazy = false;
	}

	public void EndCrazyPhase()
	{
		noneCounter = 0;
		sameCounter = 0;
        isCrazyPhase = false;
		isCrazy = false;
    }

	public bool GetCrazy()
	{
		return isCrazy;
	}

	private void UpdateAction(float r1, float r2, float r3)
	{
		// Later checks overwrite earlier ones, so mouth opening beats up/down, which beats
		// left/right. For example, rotation (10, 20, 0) with actionUnits[0] at 0.3 becomes LEFT,
		// then DOWN.
		currentAction = FaceAction.COUNT;

		if (r2 < -15f)
		{
			currentAction = FaceAction.RIGHT;
		}
		else if (r2 > 15f)
		{
			currentAction = FaceAction.LEFT;
		}

		if (r1 < -20f)
		{
			currentAction = FaceAction.UP;
		}
		else if (r1 > 5f)
		{
			currentAction = FaceAction.DOWN;
		}

		if (faceData.actionUnits[0] > 0.475f)
		{
			currentAction = FaceAction.OPEN_MOUTH;
		}

		// During the crazy phase isCrazy is set true on every tracked frame and cleared only when
		// noneCounter reaches NONE_LIMIT. Holding one action drives sameCounter to 20 on its 21st
		// frame, which forces noneCounter to 20 and keeps isCrazy false until the action changes.
		// Twenty frames with no action have the same effect.
		if (isCrazyPhase)
        {
			isCrazy = true;

			if (currentAction != FaceAction.COUNT)
            {
                    if (lastAction == currentAction)
                    {
						++sameCounter;
						if (sameCounter >= SAME_LIMIT)
						{
							noneCounter = SAME_LIMIT;
						}
                    }
                    else
                    {
                        sameCounter = 0;
						noneCounter = 0;
					}
					lastAction = currentAction;
            }
			else
			{
				++noneCounter;
			}

            if (noneCounter >= NONE_LIMIT)
            {
				isCrazy = false;
            }
        }

		// Events are raised only from tracked frames, so none fire while no face is found.
		if (Time.time - timeDelta >= timeDelayGrabDetect)
		{
			timeDelta = Time.time;
			OnGrabDetectFace(currentAction);
		}
    }

	public FaceAction GetCurrentAction()
	{
		return currentAction;
	}

    public string GetCurrentFilters()
    {
        return localFace.GetAllFilterToString();
    }

    public void SetRemoteFilters(string filters)
    {
        remoteFace.AddSkinFromString(filters);
    }

    public void SetSecondCapture(bool b)
    {
        capturer.SecondCapture = b;
    }

	[SerializeField]
	SnowBallMovement snowBallMovement;

	private int textureId = 0;
	void RefreshLocalCameraImage()
	{
		if (Application.isEditor) return;

        // The texture is recreated only when it is missing or the plugin reports a new frame size.
        // The quad's height follows that aspect: an x scale of 1 with a 1280x720 frame gives y
        // 0.5625.
        if (frameTexture == null || frameWidth != FaceCorePlugin.GetFrameWidth() || frameHeight != FaceCorePlugin.GetFrameHeight())
		{
			frameWidth = FaceCorePlugin.GetFrameWidth();
			frameHeight = FaceCorePlugin.GetFrameHeight();
			Debug.Log("Initialize Local Camera Image with Size (" + frameWidth + " x " + frameHeight + ")");
			frameTexture = new Texture2D(frameWidth, frameHeight, TextureFormat.RGB24, false);

			var scale = videoQuad.localScale;
            scale.y = Mathf.Abs(scale.x) * frameHeight / frameWidth;
			videoQuad.localScale = scale;

            // Until the plugin writes into it, the texture shows solid red.
            var pixels = frameTexture.GetPixels32();
            for (var i = 0; i < pixels.Length; ++i)
            {
                pixels[i] = Color.red;
            }
            frameTexture.SetPixels32(pixels);
            frameTexture.Apply();

			// The native handle is cached as an int for BindTexture, so it changes only when the
			// texture is recreated.
			textureId = frameTexture.GetNativeTexturePtr().ToInt32();
		}
        // Binding happens on every call, and BindTexture always precedes render event 1 issued to
        // the plugin's render-thread callback.
        frameMaterial.SetTexture("_MainTex", frameTexture);

        FaceCorePlugin.BindTexture(textureId);
		GL.IssuePluginEvent(FaceCorePlugin.GetRenderEventFunc(), 1);
    }


    /// <summary>
    /// Raises OnGrabDetectFaceHandler when any listener is attached; being virtual, it can be
    /// overridden to dispatch actions differently.
    /// </summary>
    protected virtual void OnGrabDetectFace(FaceAction faceAction)
	{
		if (OnGrabDetectFaceHandler != null) OnGrabDetectFaceHandler(faceAction);
	}
}
