/*
 * Controls one song slot in a list. With no SongProperty, the slot shows upload prompts and sends
 * a tap through a coin dialog to the native music picker. With a song, the tap stops the music,
 * sets the play state and loads the Filter scene. CheckData or ActionAfterLoadUserSong must run
 * after sp is assigned to switch the icons and texts. Only ActionAfterLoadUserSong also measures
 * text widths through SetScrollText, which the per-frame UpdateScrollText needs to decide whether
 * to scroll the name and artist. State for the next scene travels through static fields on
 * GameManager and FaceDanceManager.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UploadSongItem : MonoBehaviour
{
    public Image imgArtwork;
    public Text txtUploadYourSong;
    public TextMeshProUGUI txtCostPerPlay;
    public Text txtArtist;
    public Text txtSongName;
    public Image imgIconUpload;
    public Image imgIconPlay;
    public Image imgCirleUpload;

    public Button btnDics;
    public Button btnListenMusic;


    /// <summary>
    /// A null sp marks an empty upload slot, and CheckData and OnClickDicsButton branch on that.
    /// ActionAfterLoadUserSong reads sp without a null check, so sp must be set before it is
    /// called.
    /// </summary>
    public SongProperty sp;

    /// <summary>
    /// The scrollTextDistance fields hold the full measured text width after scaling. The sDistance
    /// fields count the units the text has scrolled since its last reset.
    /// </summary>
    float scrollTextDistanceName, sDistanceName;
    float scrollTextDistanceArtist, sDistanceArtist;

    // flag to handle is scroll text animation
    bool isScrollTextName, isScrollTextArtist;

    // size of mask for scroll text animation
    const int sizeTextMask = 400;

    /// <summary>
    /// The scale factor fontSize / 16 applied to the generator width. SetScrollText overwrites it
    /// for the artist text, so it ends up holding the artist's factor.
    /// </summary>
    float deltaVal;

    // time to scroll text
    float timeSongName = 0, timeWaittoScrollName = 0;
    /// <summary>
    /// timeSongName and timeArtist are the pauses at the end of a scroll, and the timeWaitto fields
    /// are the pauses after a reset. All start at 0, so the first scroll begins with no delay.
    /// </summary>
    float timeArtist = 0, timeWaittoScrollArtist = 0;


    /// <summary>
    /// Switches the slot between the empty look (upload icon, circle, prompt and cost visible) and
    /// the song look (play icon, name and artist visible). Unlike ActionAfterLoadUserSong, it does
    /// not measure widths for scrolling.
    /// </summary>
    public void CheckData()
    {
        Debug.Log("check Data");
        if (sp == null)
        {
            imgIconUpload.enabled = true;
            imgCirleUpload.enabled = true;
            imgIconPlay.enabled = false;
            txtUploadYourSong.enabled = true;
            txtCostPerPlay.enabled = true;
            txtArtist.enabled = false;
            txtSongName.enabled = false;
        }
        else
        {
            imgIconUpload.enabled = false;
            imgCirleUpload.enabled = false;
            imgIconPlay.enabled = true;
            txtUploadYourSong.enabled = false;
            txtCostPerPlay.enabled = false;

            txtSongName.text = sp.Name;
            txtSongName.enabled = true;
            txtArtist.text = sp.Artist;
            txtArtist.enabled = true;
            // Without artwork the slot keeps whatever sprite imgArtwork already has.
            if (sp.ArtWork != null)
            {
                imgArtwork.sprite = sp.ArtWork;
            }
        }
    }
    void Start()
    {
        btnDics.onClick.AddListener(OnClickDicsButton);
        btnListenMusic.onClick.AddListener(OnClickListenMusicButton);
    }
    /// <summary>
    /// Passed to the confirm dialog as the yes action. It opens the picker only when
    /// checkUploadPermission returns false.
    /// </summary>
    void YesChargeCoin()
    {
        if (ManagerItemSong.Instance.checkUploadPermission() == false)
        {
            UploadSong();
        }
    }

    void UploadSong()
    {
        Sounds.PlaySound(SoundAudio.IconClicked);
        NativeMusic.Instance.OpenMusicPlayer();
    }

    /// <summary>
    /// Stores SuccessVideoAdsToUploadSong in the static AdsManager.act, nulling it first, and only
    /// when checkUploadPermission returns false.
    /// </summary>
    void WatchVideoToUpLoadSong()
    {
        if (ManagerItemSong.Instance.checkUploadPermission() == false)
        {
            // watch video

            Debug.Log("xxx AgreeWatchVideoToUploadSong");
            AdsManager.act = null;
            AdsManager.act = SuccessVideoAdsToUploadSong;

        }
    }

    /// <summary>
    /// Opens the picker directly, without the click sound that UploadSong plays.
    /// </summary>
    void SuccessVideoAdsToUploadSong()
    {
        NativeMusic.Instance.OpenMusicPlayer();
    }

    /// <summary>
    /// For an empty slot, picks a dialog by balance. For example, with fewer coins than COIN_UPLOAD
    /// the watch-video dialog opens, and otherwise the upload dialog with YesChargeCoin opens. For
    /// a filled slot, it prepares a solo game and leaves the scene.
    /// </summary>
    private void OnClickDicsButton()
    {
        Sounds.PlaySound(SoundAudio.PlayClicked);
        if (this.sp == null)
        {
            // not enough coin 
            if (CoinManager.Instance.GetCoin() < CoinManager.COIN_UPLOAD)
            {
                // Both analytics events below fire when the dialog opens, not when the player
                // accepts.
                TopChartMusicPanel.Instance.chargeCoinPanel.GetComponent<ChargeCoinPanel>().Open(
               SGLocalizationManager.GetString("WATCH_VIDEO"),
               SGLocalizationManager.GetString("WATCH_ADS_GET_COINS"),
               WatchVideoToUpLoadSong
               );

                FB.LogAppEvent("Not Enough Coin To UpLoad Music 2_2");
                Fabric.Answers.Answers.LogCustom("Not Enough Coin To UpLoad Music 2.2");

            }
            else
            {
                TopChartMusicPanel.Instance.chargeCoinPanel.GetComponent<ChargeCoinPanel>().Open(
                SGLocalizationManager.GetString("UPLOAD_MUSIC"),
                SGLocalizationManager.GetString("UPLOAD_USE"),
                YesChargeCoin
                );
            }
        }
        else
        {
            SongManager.Instance.realMusic.Stop();

            // This static flag is set before the scene change so the next scene can read it.
            FaceDanceManager._hasInitGoCrazy = true;
            Sounds.PlaySound(SoundAudio.ChangeScene);

            #region Set mission play

            // Play missions are enabled only when the tap comes from the Score scene.
            if (SceneManager.GetActiveScene().name == "Score")
            {
                MissionManager.Instance.EnablePlayMission();
            }
            // For an uploaded song with a Duration of at least 120, secondLeft is Duration − 90.
            // For example, 150 gives 60. Shorter or built-in songs get false and 0.
            if (GameManager.CurrentSong.isUserUploaded)
            {
                if (GameManager.CurrentSong.Duration >= 120)
                {
                    GameManager.isSongDurationOver2Mins = true;
                    GameManager.secondLeft = GameManager.CurrentSong.Duration - 90;
                }
                else
                {
                    GameManager.isSongDurationOver2Mins = false;
                    GameManager.secondLeft = 0;
                }

            }
            else
            {
                GameManager.isSongDurationOver2Mins = false;
                GameManager.secondLeft = 0;

            }


            #endregion

            SongManager.Instance.Stop(true);
            GameManager.CurrentScene = GameScene.PLAY_SOLO;
            GameManager.CurrentGameType = GameType.Solo;
            // This runs only when a song is already loaded. It deducts COIN_UPLOAD through AddCoin just
            // before leaving for the Filter scene.
            CoinManager.Instance.AddCoin(-CoinManager.COIN_UPLOAD);
            Sounds.PlaySound(SoundAudio.ChangeScene);

            // The scene load runs inside the transition callback, so Filter opens only when
            // Shurikens invokes it.
            Shurikens.Instance.Active(ShurikenType.CHANGE_SCENE, () =>
            {
                SceneManager.LoadScene("Filter", LoadSceneMode.Single);
            });

        }
    }

    /// <summary>
    /// Requires sp to be set. It leaves txtCostPerPlay as it was and ends by calling SetScrollText
    /// so the marquee can start.
    /// </summary>
    public void ActionAfterLoadUserSong()
    {
        Debug.Log("xxx lay duoc current song from gallery");
        imgIconUpload.enabled = false;
        imgCirleUpload.enabled = false;
        imgIconPlay.enabled = true;
        txtUploadYourSong.enabled = false;

        txtSongName.text = sp.Name;
        txtSongName.enabled = true;
        txtArtist.text = sp.Artist;
        txtArtist.enabled = true;
        if (sp.ArtWork != null)
        {
            imgArtwork.sprite = sp.ArtWork;
        }

        SetScrollText();
    }

    /// <summary>
    /// Measures each text's preferred width with the font and size alone, scales it by fontSize /
    /// 16 and widens the rect to that width. For example, size 32 gives a factor of 2, so a raw
    /// width of 250 becomes 500. That is over 400, so scrolling is enabled.
    /// </summary>
    private void SetScrollText()
    {
        TextGenerationSettings sSong = new TextGenerationSettings();
        {
            sSong.font = txtSongName.font;
            sSong.fontSize = txtSongName.fontSize;
            deltaVal = sSong.fontSize / 16.0f;
        }

        // Get width scroll text
        TextGenerator sGenerator = new TextGenerator();
        TextGenerationSettings sGeneratSetting = txtSongName.GetGenerationSettings(Vector2.zero);
        scrollTextDistanceName = sGenerator.GetPreferredWidth(txtSongName.text, sSong) * deltaVal;
        Vector2 sDelta = txtSongName.rectTransform.rect.size;
        sDelta.x = scrollTextDistanceName;
        txtSongName.rectTransform.sizeDelta = sDelta;

        // artist
        // Get width scroll text
        sSong = new TextGenerationSettings();
        {
            sSong.font = txtArtist.font;
            sSong.fontSize = txtArtist.fontSize;
            deltaVal = sSong.fontSize / 16.0f;
        }
        sGenerator = new TextGenerator();
        sGeneratSetting = txtArtist.GetGenerationSettings(Vector2.zero);
        scrollTextDistanceArtist = sGenerator.GetPreferredWidth(txtArtist.text, sSong) * deltaVal;
        sDelta = txtArtist.rectTransform.rect.size;
        sDelta.x = scrollTextDistanceArtist;
        txtArtist.rectTransform.sizeDelta = sDelta;

        // Text that fits within the 400-unit mask stays still.
        isScrollTextName = scrollTextDistanceName > sizeTextMask ? true : false;
        isScrollTextArtist = scrollTextDistanceArtist > sizeTextMask ? true : false;
    }

    /// <summary>
    /// Moves the text left 1 unit per frame until it has moved (width − 400) units, holds for 2
    /// seconds, resets x to −200, then waits 2 seconds before scrolling again. With width 500, that
    /// is 100 frames of movement per cycle.
    /// </summary>
    public void UpdateScrollText()
    {
        // Check neu tong do rong lon hon do rong mask (400) => must scroll
        // neu khong khong can scroll

        if (isScrollTextName)
        {
            // Because sDistanceName grows by 1 per step, this becomes false exactly when the
            // text's end reaches the mask edge.
            if (scrollTextDistanceName > sizeTextMask + sDistanceName)
            {
                if (timeWaittoScrollName > 0)
                {
                    timeWaittoScrollName -= Time.deltaTime;
                }
                else
                {
                    Vector3 currentPos = txtSongName.transform.localPosition;
                    currentPos.x -= 1;
                    txtSongName.transform.localPosition = currentPos;
                    sDistanceName++;
                    timeSongName = 2.0f;
                }
            }
            else
            {
                if (timeSongName > 0)
                {
                    timeSongName -= Time.deltaTime;
                }
                else
                {
                    // Reset position scroll text
                    Vector3 resetPos = txtSongName.transform.localPosition;
                    resetPos.x = -200;
                    txtSongName.transform.localPosition = resetPos;
                    sDistanceName = 0;
                    timeWaittoScrollName = 2;
                }
            }
        }

        // The artist text is not gated by isScrollTextArtist. When its width is 400 or less, it
        // takes the else branch, which resets x to −200 once timeArtist runs out.
        if (scrollTextDistanceArtist > sizeTextMask + sDistanceArtist)
        {
            if (timeWaittoScrollArtist > 0)
            {
                timeWaittoScrollArtist -= Time.deltaTime;
            }
            else
            {
                Vector3 currentPos = txtArtist.transform.localPosition;
                currentPos.x -= 1;
                txtArtist.transform.localPosition = currentPos;
                sDistanceArtist++;
                timeArtist = 2.0f;
            }
        }
        else
        {
            if (timeArtist > 0)
            {
                timeArtist -= Time.deltaTime;
            }
            else
            {
                // Reset position scroll text
                Vector3 resetPos = txtArtist.transform.localPosition;
                resetPos.x = -200;
                txtArtist.transform.localPosition = resetPos;
                sDistanceArtist = 0;
                timeWaittoScrollArtist = 2;
            }
        }
    }

    /// <summary>
    /// Steps the scroll once per frame, so the speed is tied to the frame rate rather than to
    /// Time.deltaTime.
    /// </summary>
    private void Update()
    {
        UpdateScrollText();
    }

    private static System.Action abn;

    private void OnClickListenMusicButton()
    {
        // Swaps in and plays GameManager.CurrentClip only when it exists and is not already
        // loaded. Tapping again while that clip is loaded does nothing.
        if (GameManager.CurrentClip != null && SongManager.Instance.realMusic.clip != GameManager.CurrentClip)
        {
            // get clip only 
            SongManager.Instance.realMusic.Stop();
            SongManager.Instance.realMusic.clip = GameManager.CurrentClip;
            SongManager.Instance.realMusic.Play();
        }


    }
}
