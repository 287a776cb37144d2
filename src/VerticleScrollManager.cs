/*
 * Drives the song-selection screen as a singleton that survives scene loads. Selecting a song
 * kills the running tweens, starts the seek needle, artwork, light and button animations, and
 * plays a preview clip through SongManager. A request counter makes sure that only the latest clip
 * load is kept. High scores and the selected index are stored as JSON in PlayerPrefs and copied
 * into GameManager's song list. The play and upload buttons go through Android camera or storage
 * permission popups first, then through coin or ad choices, before starting play or the native
 * music picker.
 */
using CommonUnity;
using DG.Tweening;
using Newtonsoft.Json;
using SA.Android.App;
using SA.Common.Pattern;
using System;
using SA.Common.Models;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class VerticleScrollManager : MonoBehaviour
{
    /// <summary>
    /// Z angles for ImgSeek: 352 is resting, 332 is the start of a sweep and 314 its end.
    /// Vector_Angel_Rotate is added each loop, so the artwork makes a full turn every
    /// TIME_ROTATE_ARTWORK seconds.
    /// </summary>
    private Vector3 Vector_Close_Rotate_Seek = new Vector3(0, 0, 352);
    private Vector3 Vector_Active_Rotate_Seek = new Vector3(0, 0, 332);
    private Vector3 Vector_End_Rotate_Seek = new Vector3(0, 0, 314);
    private Vector3 Vector_Angel_Rotate = new Vector3(0, 0, -360);

    /// <summary>
    /// Both are white; the light colour has alpha 175 and the other has alpha 0, so fading to it
    /// makes an image fully transparent.
    /// </summary>
    private Color32 COLOR_FADE_LIGHT = new Color32(255, 255, 255, 175);
    private Color32 COLOR_FADE_BLACK = new Color32(255, 255, 255, 0);

    private string KEY_INFO_SONG = "KeyInfoSong";
    private const string ANDROID_CLASS = "com.dalsaren.androidnative.NativeMusicUpload";

    private const float TIME_CLOSE_ROTATE_SEEK = 0.25f;
    private const float TIME_FADE_LIGHT = 0.5f;
    private const float TIME_FADE_BTN_PLAY = 1;
    private const float TIME_ROTATE_ARTWORK = 5;
    private const float Value_End = 0;
    private const float Value_Active = 20;

    public Image ImgSeek;
    public Image ImgLight;
    public Tween TweenImgSeek;
    public Tween TweenRunSeek;
    public Tween TweenImgArtWork;
    public Tween TweenImgLight;
    public Tween TweenBtnPlay;
    public Tween TweenCanvasGroupWaveform;
    public Tween TweenImgHighLight;

    public Text TextNameSong;
    public Text TextHighScore;
    private string JsonHighScore;
    public Text TextNameSong_1;
    public RectTransform RectTransformUI;
    public Button BtnPlay;
    /// <summary>
    /// Static and shared by every instance; SaveInfoSong and UpdateHighScore move it to and from
    /// PlayerPrefs under KEY_INFO_SONG.
    /// </summary>
    public static InfoSong InfoSong = new InfoSong();
    public CanvasGroup CanvasGroupWaveform;
    public Image ImgHighLight;
    public Example04ScrollViewCell example04ScrollViewCell;
    public Example04CellDto example04CellDto;
    public Example04Scene example04Scene;
    public Sprite[] ListSpriteBtnPlay;
    /// <summary>
    /// The mode button and its sprites, indexed by CurrentMode (Classic, Endless).
    /// </summary>
    public Button BtnEndless;
    public Sprite[] ListSpriteMode;

    public static VerticleScrollManager Instance { get; private set; }

    public static int currentIndexSong = 0;
    public bool isUpload
    {
        // True when the selected cell's song has no Filename, which marks the upload slot. The
        // setter stores nothing and only shows sprite 0 for true or sprite 1 for false.
        get { return string.IsNullOrEmpty(example04CellDto.songProperty.Filename); }
        set
        {
            if (value)
            {
                BtnPlay.image.sprite = ListSpriteBtnPlay[0];
            }
            else
            {
                BtnPlay.image.sprite = ListSpriteBtnPlay[1];
            }
        }
    }

    public void SaveInfoSong()
    {
        string JsonInfo = JsonConvert.SerializeObject(InfoSong);
        PlayerPrefs.SetString(this.KEY_INFO_SONG, JsonInfo);
    }

    private void Awake()
    {
        // The first instance is kept across scenes and a later duplicate is destroyed;
        // DisableIsplayingMusic runs in both branches.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }

        DisableIsplayingMusic();
    }
    private void Start()
    {
        // Waits until the scene's cellData exists and holds at least as many cells as
        // GameManager's song list, then loads the high scores.
        this.RunAction(() => example04Scene.cellData != null && !(example04Scene.cellData.Count < SingletonMono<GameManager>.Instance.ListCurrentSong.Count), () =>
          {
              UpdateHighScore();
          });
    }

    public void UpdateHighScore()
    {
        string JsonInfo = PlayerPrefs.GetString(KEY_INFO_SONG);
        if (!string.IsNullOrEmpty(JsonInfo))
        {
            InfoSong = JsonConvert.DeserializeObject<InfoSong>(JsonInfo);
        }
        else
        {
            // Without saved data, a zeroed score array is sized to the current song count, so
            // every BestScore becomes 0.
            InfoSong.listhighscore = new int[SingletonMono<GameManager>.Instance.ListCurrentSong.Count];
        }

        // listhighscore is read by the same index as ListCurrentSong, so a saved array must be at
        // least as long as the song list.
        for (int i = 0; i < SingletonMono<GameManager>.Instance.ListCurrentSong.Count; i++)
        {
            SingletonMono<GameManager>.Instance.ListCurrentSong[i].BestScore = InfoSong.listhighscore[i];
        }

        // Restores the scroll view to the saved song index.
        example04Scene.scrollView.UpdateSelection(InfoSong.currentindexsong);
    }

    public void HandleActiveSong()
    {
        // Old tweens are killed first so that their looping callbacks cannot keep moving the
        // needle or lights of the previous song.
        ResetTweenSeek();

        TweenCanvasGroupWaveform = CanvasGroupWaveform.DOFade(1, TIME_FADE_LIGHT);
        TweenImgHighLight = ImgHighLight.DOColor(Color.white, TIME_FADE_LIGHT);

        // Reselecting the song that is already playing does not restart it.
        if (!example04CellDto.songProperty.isPlaying)
        {
            PlaySong(example04CellDto.songProperty);
        }
        InfoSong.currentindexsong = currentIndexSong;
        DataManager.SetString(SaveTag.SongSelected, example04CellDto.songProperty.Filename);

        GameManager.CurrentSong = example04CellDto.songProperty;


        // Loops forever, ping-ponging between the current colour and alpha 175, until
        // ResetTweenSeek kills it.
        TweenImgLight = ImgLight.DOColor(COLOR_FADE_LIGHT, TIME_FADE_LIGHT).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        // The button first fades to solid white in 0.5 s, then pulses between white and alpha 175
        // every second.
        TweenBtnPlay = BtnPlay.image.DOColor(Color.white, TIME_FADE_LIGHT).SetEase(Ease.Linear).OnComplete(() =>
        {
            TweenBtnPlay = BtnPlay.image.DOColor(COLOR_FADE_LIGHT, TIME_FADE_BTN_PLAY).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        });

        TweenImgArtWork = example04ScrollViewCell.ImgArtWork.transform.DOLocalRotate(Vector_Angel_Rotate, TIME_ROTATE_ARTWORK, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
        // The needle swings to 332 in 0.25 s, and only then does the sweep timed to the song's
        // Duration begin.
        TweenImgSeek = ImgSeek.transform.DOLocalRotate(Vector_Active_Rotate_Seek, TIME_CLOSE_ROTATE_SEEK, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
        {
            float timeSong = example04CellDto.songProperty.Duration;
            RunSeekForSong(timeSong);
        });
    }

    public void RunSeekForSong(float timeSong)
    {
        // Sweeps from 332 to 314 over timeSong seconds, returns to 332 in 0.25 s, and calls itself
        // again. For a 30 s song the needle repeats every 30.25 s until killed.
        TweenRunSeek = ImgSeek.transform.DOLocalRotate(Vector_End_Rotate_Seek, timeSong, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            // Cleared on completion so that ResetTweenSeek only kills a sweep that is still
            // running.
            TweenRunSeek = null;
            TweenImgSeek = ImgSeek.transform.DOLocalRotate(Vector_Active_Rotate_Seek, TIME_CLOSE_ROTATE_SEEK, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
            {
                RunSeekForSong(timeSong);
            });
        });
    }

    public void RunSeekBeforePlaySong(bool onActive)
    {
        // With onActive false nothing happens; otherwise the needle returns to rest and the
        // waveform, highlight and button fade out.
        if (onActive)
        {
            ResetTweenSeek();
            TweenImgSeek = ImgSeek.transform.DOLocalRotate(Vector_Close_Rotate_Seek, TIME_CLOSE_ROTATE_SEEK, RotateMode.Fast).SetEase(Ease.Linear);
            TweenCanvasGroupWaveform = CanvasGroupWaveform.DOFade(Value_End, TIME_CLOSE_ROTATE_SEEK);
            TweenImgHighLight = ImgHighLight.DOColor(COLOR_FADE_BLACK, TIME_CLOSE_ROTATE_SEEK);

            TweenBtnPlay = BtnPlay.image.DOColor(COLOR_FADE_BLACK, TIME_FADE_LIGHT);
        }
    }

    /// <summary>
    /// Each tween is killed without completing, so the values stay where they stopped; only
    /// ImgLight is set back to transparent.
    /// </summary>
    private void ResetTweenSeek()
    {
        if (TweenImgSeek != null)
        {
            TweenImgSeek.Kill(false);
            DOTween.Kill(ImgSeek.transform, false);
            TweenImgSeek = null;
        }

        if (TweenRunSeek != null)
        {
            TweenRunSeek.Kill(false);
            TweenRunSeek = null;
        }


        if (TweenImgArtWork != null)
        {
            TweenImgArtWork.Kill(false);
            // The cell can be gone while its artwork tween is still stored, so the kill by target
            // is guarded.
            if (example04ScrollViewCell != null)
            {
                DOTween.Kill(example04ScrollViewCell.ImgArtWork, false);
            }           
            TweenImgArtWork = null;
        }

        if (TweenImgLight != null)
        {
            TweenImgLight.Kill(false);
            DOTween.Kill(ImgLight.color, false);
            TweenImgLight = null;
            ImgLight.color = COLOR_FADE_BLACK;
        }

        if (TweenBtnPlay != null)
        {
            TweenBtnPlay.Kill(false);
            DOTween.Kill(BtnPlay.image.color, false);
            TweenBtnPlay = null;
        }

        if (TweenCanvasGroupWaveform != null)
        {
            TweenCanvasGroupWaveform.Kill(false);
            DOTween.Kill(CanvasGroupWaveform.alpha, false);
            TweenCanvasGroupWaveform = null;
        }

        if (TweenImgHighLight != null)
        {
            TweenImgHighLight.Kill(false);
            DOTween.Kill(ImgHighLight.color, false);
            TweenImgHighLight = null;
        }
    }
    public void LoadClip(bool isFromUser, string fileName, Action<AudioClip> onLoadingCompleted, bool isTop10 = false)
    {
        // A null or empty fileName starts no coroutine, and onLoadingCompleted is never called.
        if (!string.IsNullOrEmpty(fileName))
        {
            StartCoroutine(Supports.LoadClipCoroutine(isFromUser, fileName, onLoadingCompleted, isTop10));
        }
    }

    /// <summary>
    /// Incremented by each PlaySong call. A load callback keeps its clip only when its own id still
    /// matches.
    /// </summary>
    private int clipRequestId = 0;

    public void PlaySong(SongProperty song)
    {
        isRunText = false;

        // Clears every cell's isPlaying flag so that only this song is marked.
        DisableIsplayingMusic();

        song.isPlaying = true;
        if (SingletonMono<SongManager>.Instance.isPlaying())
        {
            SingletonMono<SongManager>.Instance.Stop(true);
        }
        // The previous clip is destroyed before the new load, so GameManager.CurrentClip is null
        // while loading.
        if (GameManager.CurrentClip != null)
        {
            DestroyImmediate(GameManager.CurrentClip, true);
            GameManager.CurrentClip = null;
        }
        // Restarts the marquee: the first title sits at x 50 and the second one UI width to its
        // right.
        TextNameSong.transform.localPosition = new Vector3(50, TextNameSong.transform.localPosition.y, TextNameSong.transform.localPosition.z);
        TextNameSong_1.rectTransform.anchoredPosition = new Vector2(TextNameSong.rectTransform.localPosition.x + RectTransformUI.rect.size.x, TextNameSong_1.rectTransform.anchoredPosition.y);

        isRunText = true;

        int requestId = ++clipRequestId;
        LoadClip(song.isUserUploaded, song.Filename, (clip) =>
        {
            // A load that finishes after a newer selection is discarded.
            if (requestId != clipRequestId)
            {
                if (clip != null)
                {
                    DestroyImmediate(clip, true);
                }
                return;
            }
            if (clip != null)
            {
                GameManager.CurrentClip = clip;
                SingletonMono<SongManager>.Instance.Play(() => { }, true);
            }
        }, song.isTop10);
    }

    public void DisableIsplayingMusic()
    {
        if (example04Scene.cellData != null && example04Scene.cellData.Count > 0)
        {
            for (int i = 0; i < example04Scene.cellData.Count; i++)
            {
                example04Scene.cellData[i].songProperty.isPlaying = false;
            }
        }
    }

    public void BtnPlay_Click()
    {
        // The upload slot opens the upload flow instead of play.
        if (isUpload)
        {
            BtnUpload_Click();
        }
        else
        {
            // A false result means the camera is already granted, so play starts now. Otherwise
            // play waits for OnCameraGrantedAndPlay, while DisablePlayMission runs either way.
            if (!checkCameraPermission())
            {
                SingletonMono<MenuManager>.Instance.goPlay();
            }
            MissionManager.Instance.DisablePlayMission();
        }
    }
    public void BtnUpload_Click()
    {
        // The coin popups only appear once storage access is already granted. With fewer coins
        // than COIN_UPLOAD an ad is offered; otherwise spending coins is confirmed.
        if (!checkUploadPermission())
        {
            if (SingletonMono<CoinManager>.Instance.GetCoin() < CoinManager.COIN_UPLOAD)
            {
                SingletonMono<PopupConfirmPanel>.Instance.Active2Buttons(SGLocalizationManager.GetString("WATCH_VIDEO"), SGLocalizationManager.GetString("WATCH_ADS_GET_COINS"), false, SGLocalizationManager.GetString("AGREE"), SGLocalizationManager.GetString("CANCEL"), AgreeWatchVideoToUploadSong);
            }
            else
            {
                SingletonMono<PopupConfirmPanel>.Instance.Active2Buttons(SGLocalizationManager.GetString("UPLOAD_MUSIC"), SGLocalizationManager.GetString("UPLOAD_USE"), false, SGLocalizationManager.GetString("AGREE"), SGLocalizationManager.GetString("CANCEL"), AgreeChargeCoinsToUploadSong);
            }
        }
    }

    private void AgreeWatchVideoToUploadSong()
    {
        SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, null);
        // Permission is checked again after the popup closes, so a revoked grant shows the
        // permission popup instead of the ad.
        if (!checkUploadPermission())
        {
            SingletonMono<AdsManager>.Instance.ShowReward(false, StatusRewarderAds.none);
        }
    }
    private void AgreeChargeCoinsToUploadSong()
    {
        if (!checkUploadPermission())
        {
            SingletonMono<MenuManager>.Instance.onUpload();
        }
        SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true);
    }

    private bool checkUploadPermission()
    {
        // Returns true when storage access is missing and a popup was shown, and false when it is
        // granted.
        bool isGranted = PermissionsManager.IsPermissionGranted(AN_Permission.READ_EXTERNAL_STORAGE);
        if (!isGranted)
        {
            int showRequest = DataManager.GetInt(SaveTag.SHOW_REQUEST_STORAGE);
            // The stored SHOW_REQUEST_STORAGE value picks between asking again and sending the
            // user to app settings.
            bool isDisable = PermissionsManager.CheckDisableRequest(showRequest, AN_Permission.READ_EXTERNAL_STORAGE);

            if (!isDisable)
            {
                SingletonMono<PopupConfirmPanel>.Instance.Active(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_4"), false,
                () => {
                    SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, () =>
                    {
                        // Removing the handler before adding it keeps exactly one subscription,
                        // however many times the popup is confirmed.
                        PermissionsManager.Instance.OnReadExternalPermissionGranted -= OnOpenMusicNativeUpload;
                        PermissionsManager.Instance.OnReadExternalPermissionGranted += OnOpenMusicNativeUpload;
                        PermissionsManager.Instance.RequestPermissions(AN_Permission.READ_EXTERNAL_STORAGE
                                       );
                    });
                });
            }
            else
            {
                SingletonMono<PopupConfirmPanel>.Instance.ActiveModel(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_2"),
                () =>
                {
                    SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, () =>
                    {
                        PermissionsManager.OpenAppSetting();
                    });

                });
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private void OnOpenMusicNativeUpload(bool isGranted)
    {
        // When granted, the static Java method openMusicNativeUpload is called. A denial stores 1
        // if Android will still show the request, else 2; CheckDisableRequest reads this value
        // later.
        if (isGranted)
        {
            using (AndroidJavaClass androidClass = new AndroidJavaClass(ANDROID_CLASS))
            {
                androidClass.CallStatic("openMusicNativeUpload");
            }
        }
        else if (PermissionsManager.ShouldShowRequestPermission(AN_Permission.READ_EXTERNAL_STORAGE))
        {
            DataManager.SetInt(SaveTag.SHOW_REQUEST_STORAGE, 1);
        }
        else
        {
            DataManager.SetInt(SaveTag.SHOW_REQUEST_STORAGE, 2);
        }
    }
    public void UpdaeYourMusic(SongProperty yourSong)
    {
        this.RunAction(() => BlackPanel._instance.layer_camera1.gameObject.activeInHierarchy, 1.0f, () =>
        {
            BlackPanel.Stop();
        });
        // The last cell is the upload slot and takes the new song, falling back to ArtUpload when
        // the song has no artwork.
        example04Scene.cellData[example04Scene.cellData.Count - 1].songProperty = yourSong;
        example04Scene.cellData[example04Scene.cellData.Count - 1].songProperty.ArtWork = yourSong.ArtWork != null ? yourSong.ArtWork : example04Scene.ArtUpload;
        // The ID is one more than the previous cell's ID, e.g. 7 gives 8, so at least two cells
        // must exist.
        example04Scene.cellData[example04Scene.cellData.Count - 1].songProperty.ID = example04Scene.cellData[example04Scene.cellData.Count - 2].songProperty.ID + 1;
        example04Scene.scrollView.UpdateSelection(example04Scene.cellData.Count - 1);
    }
    public void StartTutorial()
    {
        // Selects cell index 3 for the tutorial.
        example04Scene.scrollView.UpdateSelection(3);
    }

    public bool isRunText;
    private void Update()
    {
        // Both titles move 2.5 units left per frame, so the speed depends on frame rate.
        if (isRunText)
        {
            TextNameSong.rectTransform.anchoredPosition = new Vector2(TextNameSong.rectTransform.anchoredPosition.x - 2.5f, TextNameSong.rectTransform.anchoredPosition.y);

            if (TextNameSong_1.enabled)
            {
                TextNameSong_1.rectTransform.anchoredPosition = new Vector2(TextNameSong_1.rectTransform.anchoredPosition.x - 2.5f, TextNameSong_1.rectTransform.anchoredPosition.y);
            }
            else
            {
                // While the second title is disabled, it is pinned at local x 0.
                TextNameSong_1.transform.localPosition = new Vector2(0, TextNameSong_1.transform.localPosition.y);
            }

            // A title that passes -(UI width / 2) - (title width / 2) jumps one UI width to the
            // right of the other title. With width 600 and title width 200, it wraps below -400.
            if (TextNameSong.rectTransform.anchoredPosition.x < (-RectTransformUI.rect.size.x / 2) - (TextNameSong.rectTransform.rect.size.x / 2))
            {
                TextNameSong.rectTransform.anchoredPosition = new Vector2(TextNameSong_1.rectTransform.localPosition.x + RectTransformUI.rect.size.x, TextNameSong.rectTransform.anchoredPosition.y);
            }
            if (TextNameSong_1.rectTransform.anchoredPosition.x < (-RectTransformUI.rect.size.x / 2) - (TextNameSong.rectTransform.rect.size.x / 2))
            {
                TextNameSong_1.rectTransform.anchoredPosition = new Vector2(TextNameSong.rectTransform.localPosition.x + RectTransformUI.rect.size.x, TextNameSong_1.rectTransform.anchoredPosition.y);
            }
        }
    }

    public bool checkCameraPermission()
    {
        // Follows the same flow as checkUploadPermission for the camera: true means a popup was
        // shown and play must wait, false means already granted.
        bool isGranted = PermissionsManager.IsPermissionGranted(AN_Permission.CAMERA);
        {
           if (!isGranted)
            {
                int showRequest = DataManager.GetInt(SaveTag.SHOW_REQUEST_CAMERA);
                bool isDisable = PermissionsManager.CheckDisableRequest(showRequest, AN_Permission.CAMERA);

                if (!isDisable)
                {
                    SingletonMono<PopupConfirmPanel>.Instance.Active(SGLocalizationManager.GetString("P_CAM_PERMISSION"), SGLocalizationManager.GetString("POPUP_CONFIRM_6"), false,
                    () => {
                        SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(false, () =>
                        {
                            PermissionsManager.Instance.OnCameraPermissionGranted -= OnCameraGrantedAndPlay;
                            PermissionsManager.Instance.OnCameraPermissionGranted += OnCameraGrantedAndPlay;
                            PermissionsManager.Instance.RequestPermissions(AN_Permission.CAMERA);
                        });
                    });
                }
                else
                {
                    SingletonMono<PopupConfirmPanel>.Instance.ActiveModel(string.Empty, SGLocalizationManager.GetString("POPUP_PERMISSION_3"),
                    () => {
                        SingletonMono<PopupConfirmPanel>.Instance.StopWithEffect(true, () =>
                        {
                            PermissionsManager.OpenAppSetting();
                        });
                        
                    });
                }
                return true;
            }
        }
        return false;
    }

    private void OnCameraGrantedAndPlay(bool isGranted)
    {
        // A grant starts play straight away. A denial stores 1 or 2 in SHOW_REQUEST_CAMERA, which
        // decides whether the next attempt asks again or opens settings.
        if (isGranted)
        {
            SingletonMono<MenuManager>.Instance.goPlay();
        }
        else if (PermissionsManager.ShouldShowRequestPermission(AN_Permission.CAMERA))
        {
            DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 1);
        }
        else
        {
            DataManager.SetInt(SaveTag.SHOW_REQUEST_CAMERA, 2);
        }
    }

}
