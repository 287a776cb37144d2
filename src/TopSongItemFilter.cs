/*
 * A row in a top-songs list. Init copies a TopSongData into the labels, artwork and icons. It
 * shows a play icon when the song's clip is loaded and a download ring otherwise, then measures
 * the texts for scrolling. Each frame, Update drains the ring as download progress rises, swaps to
 * the play icon at 100, and scrolls the name and artist; both stop once the swap has happened. The
 * listen button swaps the preview music to this song, and the disc button fills GameManager with a
 * 30-second solo song and loads the Filter scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using DG.Tweening;
using SimpleJSON;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using Fabric.Answers;

public class TopSongItemFilter : MonoBehaviour
{
    public Image imgArtwork;
    public Text txtArtist;
    public Text txtSongName;
    public Text txtRank;
    public Image imgIconDownload;
    public Image imgIconPlay;
    public Image imgCirleDownload;
    public Button btnDics;
    public Button btnListenMusic;
    public TopSongData curTopSongData;
    public Image imgIconFaceDance;
    private AsyncOperation loadPlaySceneOp;

    /// <summary>
    /// Visible width for the texts; a text whose preferred width is beyond this scrolls.
    /// </summary>
    const int sizeTextMask = 600;

    /// <summary>
    /// Set once download reaches 100; after that Update skips both progress and scrolling for this
    /// row.
    /// </summary>
    bool isRunUpdateCircleDownload = false;

    /// <summary>
    /// Full preferred width of the song name, measured in SetScrollText.
    /// </summary>
    private float scrollTextDistanceName;
    /// <summary>
    /// How far the song name has moved left since its last reset.
    /// </summary>
    private float sDistanceName;
    private float scrollTextDistanceArtist;
    private float sDistanceArtist;
    private bool isScrollTextName;
    private bool isScrollTextArtist;

    // Use this for initialization
    void Start()
    {
        btnDics.onClick.AddListener(OnClickDicsButton);
        btnListenMusic.onClick.AddListener(OnClickListenMusicButton);
    }

    public void UpdateImageArtwork()
    {
        // The fixed 256 by 256 rect means the artwork texture must be at least that size on each
        // side.
        if (curTopSongData.imgArtwork != null)
            imgArtwork.sprite = Sprite.Create(curTopSongData.imgArtwork, new Rect(0f, 0f, 256f, 256f), new Vector2(0.5f, 0.5f));
    }

    public void Init(TopSongData tsd)
    {
        gameObject.transform.localScale = Vector3.one;
        curTopSongData = tsd;
        // The chained assignment also renames this GameObject to the song name.
        txtSongName.text = name = tsd.name;
        txtArtist.text = tsd.artist;
        txtRank.text = "#" + tsd.rank;

        if (tsd.rank % 2 != 0)
        {
            imgIconFaceDance.sprite = SingletonMono<SpriteRepository>.Instance.GetMenuUISprite("fd_Icon1");
        }
        else
        {
            imgIconFaceDance.sprite = SingletonMono<SpriteRepository>.Instance.GetMenuUISprite("fd_Icon1");
        }
        if (tsd.imgArtwork != null)
            imgArtwork.sprite = Sprite.Create(tsd.imgArtwork, new Rect(0f, 0f, 256f, 256f), new Vector2(0.5f, 0.5f));

        // A loaded clip means the song is ready, so the play icon shows and the download ring and
        // icon are hidden.
        if (tsd.clip != null)
        {
            imgCirleDownload.enabled = false;
            imgIconDownload.enabled = false;
            imgIconPlay.enabled = true;
        }
        else
        {
            imgCirleDownload.enabled = true;
            imgIconDownload.enabled = true;
            imgIconPlay.enabled = false;
        }

        SetScrollText();
    }

    void OnClickListenMusicButton()
    {
        //if download complete 
        if (curTopSongData.clip != null)
        {
            Debug.Log("clip.name: " + SingletonMono<SongManager>.Instance.realMusic.clip.name + " - " + curTopSongData.clip.name);
            // Only a different clip is swapped in, so tapping the song already playing does not
            // restart it.
            if (SingletonMono<SongManager>.Instance.realMusic.clip != curTopSongData.clip)
            {
                SingletonMono<SongManager>.Instance.realMusic.Stop();
                SingletonMono<SongManager>.Instance.realMusic.clip = curTopSongData.clip;
                SingletonMono<SongManager>.Instance.realMusic.Play();
                var id = (int)MissionManager.Instance.EnumMissionStage + 1;
            }
            return;
        }
        else
        {
            // Without a clip, tapping only logs an analytics event.
            FB.LogAppEvent("Presst Listen Top Song Music Failed 2_2");
            Answers.LogCustom("Presst Listen Top Song Music Failed  2.2", null);
            return;
        }
    }

    void OnClickDicsButton()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);

        //if download complete 
        if (curTopSongData.clip != null)
        {
            Debug.Log("play 30s with top musics");
            SongProperty topSongProperty = new SongProperty();
            topSongProperty.Name = curTopSongData.name;
            topSongProperty.ID = curTopSongData.rank;
            topSongProperty.Artist = curTopSongData.artist;
            // A 30-second run. The ID set from rank above is overwritten by song_id below, so
            // song_id is what GameManager receives.
            topSongProperty.Duration = 30;
            topSongProperty.Rank = curTopSongData.rank;
            topSongProperty.Number = 10;
            topSongProperty.isTop10 = true;
            topSongProperty.ID = curTopSongData.song_id;
            topSongProperty.setFilter = curTopSongData.set_filter_id;
            int challengeId;
            if (curTopSongData.rank % 2 != 0)
            {
                topSongProperty.isMinion = false;
                if (MissionManager.Instance.isPlayMission)
                {
                    // The challenge number is the mission stage enum plus one, so a stage value of
                    // 2 logs challenge 3.
                    challengeId = (int)MissionManager.Instance.EnumMissionStage + 1;
                    FB.LogAppEvent("Play Challenge Without Crazy Time Score Mission:" + challengeId + " v2_2");
                    Answers.LogCustom("Play Challenge Without Crazy Time Score Mission:" + challengeId + "v2.2", null);
                }
            }
            else
            {
                topSongProperty.isMinion = false;
            }

            SingletonMono<SongManager>.Instance.realMusic.Stop();
            FaceDanceManager._hasInitGoCrazy = true;
            MissionManager.Instance.EnablePlayMission();

            Debug.LogError("sp is minion: " + topSongProperty.isMinion);
            GameManager.CurrentSong = topSongProperty;
            GameManager.isTopMusicClip = true;
            GameManager.CurrentClip = curTopSongData.clip;
            Sounds.PlaySound(SoundAudio.ChangeScene);
            if (GameManager.CurrentSong.isUserUploaded)
            {
                // For a user-uploaded song of 120 seconds or more, secondLeft is Duration minus
                // 90, so 150 gives 60; every other case clears both fields.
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

            SingletonMono<SongManager>.Instance.Stop(true);
            GameManager.CurrentScene = GameScene.PLAY_SOLO;
            GameManager.CurrentGameType = GameType.Solo;
            Sounds.PlaySound(SoundAudio.ChangeScene);
            // The Filter scene loads from the transition's callback, after all the song state
            // above is in place.
            SingletonMono<Shurikens>.Instance.Active(ShurikenType.CHANGE_SCENE, () =>
            {
                SceneManager.LoadScene("Filter");
            });
            FB.LogAppEvent("Play top 10 song 2_2", null, new System.Collections.Generic.Dictionary<string, object>() { { "Song Name", curTopSongData.name } });
            Answers.LogCustom("Play top 10 song 2.2", new System.Collections.Generic.Dictionary<string, object>() { { "Song Name", curTopSongData.name } });
        }
    }

    void Update()
    {
        if (curTopSongData != null)
        {
            if (!isRunUpdateCircleDownload)
            {
                if (curTopSongData.isDownloadingAudioClip)
                {
                    if (curTopSongData.progress < 100)
                    {
                        // The ring empties as progress rises: progress 25 gives a fill of 0.75.
                        imgCirleDownload.fillAmount = 1f - curTopSongData.progress / 100f;
                        if (imgCirleDownload.fillAmount < 0f)
                        {
                            imgCirleDownload.fillAmount = 0f;
                        }
                    }
                    else
                    {
                        // At 100 or more, the icons switch to play, and the flag stops this whole
                        // block from running again.
                        isRunUpdateCircleDownload = true;
                        imgCirleDownload.enabled = false;
                        imgIconDownload.enabled = false;
                        imgIconPlay.enabled = true;
                    }
                }

                UpdateScrollText();
            }
        }
    }

    public void SetScrollText()
    {
        TextGenerator textGen = new TextGenerator();
        // The preferred width from the text's own settings is the single-line width of the whole
        // string. The rect is widened to match so none of it is cut off.
        TextGenerationSettings generationSettings = txtSongName.GetGenerationSettings(txtSongName.rectTransform.rect.size);
        scrollTextDistanceName = textGen.GetPreferredWidth(txtSongName.text, generationSettings);
        Vector2 size = txtSongName.rectTransform.rect.size;
        size.x = scrollTextDistanceName;
        txtSongName.rectTransform.sizeDelta = size;

        textGen = new TextGenerator();
        generationSettings = txtArtist.GetGenerationSettings(txtArtist.rectTransform.rect.size);
        scrollTextDistanceArtist = textGen.GetPreferredWidth(txtArtist.text, generationSettings);
        size = txtArtist.rectTransform.rect.size;
        size.x = scrollTextDistanceArtist;
        txtArtist.rectTransform.sizeDelta = size;

        // A name 750 wide exceeds 600 and scrolls; one 450 wide stays still.
        if (scrollTextDistanceName > sizeTextMask)
        {
            isScrollTextName = true;
        }
        else
        {
            isScrollTextName = false;
        }

        if (scrollTextDistanceArtist > sizeTextMask)
        {
            isScrollTextArtist = true;
        }
        else
        {
            isScrollTextArtist = false;

        }
    }

    /// <summary>
    /// Pause left at the end of a name scroll before the name snaps back.
    /// </summary>
    private float timeSongName;
    /// <summary>
    /// Pause left at the start before the name begins to move; it starts at 0, so the first scroll
    /// begins at once.
    /// </summary>
    private float timeWaittoScrollName;

    private float timeArtist;
    private float timeWaittoScrollArtist;

    public void UpdateScrollText()
    {
        if (isScrollTextName)
        {
            // The name moves left one unit per frame until its moved distance equals its width
            // minus 600, refreshing a 2-second end pause at each step. A 750-wide name moves for
            // 150 frames, waits 2 seconds, snaps to x -300 and then waits 2 more seconds before
            // moving again.
            if (scrollTextDistanceName > sizeTextMask + sDistanceName)
            {
                if (timeWaittoScrollName > 0)
                {
                    timeWaittoScrollName -= Time.deltaTime;
                }
                else
                {
                    var pos = txtSongName.transform.localPosition;
                    pos.x -= 1;

                    txtSongName.transform.localPosition = pos;

                    sDistanceName += 1;

                    timeSongName = 2f;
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
                    var pos = txtSongName.transform.localPosition;
                    pos.x = -300;

                    txtSongName.transform.localPosition = pos;
                    sDistanceName = 0;
                    timeWaittoScrollName = 2f;
                }
            }
        }


        // The artist block has no isScrollTextArtist check: a text 600 wide or less always takes
        // the else branch and, once its timer runs out, is held at x -300 every frame.
        if (scrollTextDistanceArtist > sizeTextMask + sDistanceArtist)
        {

            if (timeWaittoScrollArtist > 0)
            {
                timeWaittoScrollArtist -= Time.deltaTime;
            }
            else
            {
                var pos = txtArtist.transform.localPosition;
                pos.x -= 1;

                txtArtist.transform.localPosition = pos;

                sDistanceArtist += 1;
                timeArtist = 2f;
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
                var pos = txtArtist.transform.localPosition;
                pos.x = -300;

                txtArtist.transform.localPosition = pos;
                sDistanceArtist = 0;
                timeWaittoScrollArtist = 2f;
            }
        }
    }
}
