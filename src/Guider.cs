/*
 * Drives a step-by-step tutorial overlay that announces each QuestStep, highlights a control and
 * advances when told to. Guide() starts the setup for the saved step only if the current scene
 * matches it. Callers report progress through UpdateQuest, which hands off to that step's update
 * handler. A setup resets guideLevel and calls runQuest to slide in the announcement; the arrival
 * callback clears _isProcessed and raises guideLevel. The matching update then writes the next
 * step to Index, dismisses the panel with deQuest and usually starts the next setup in its
 * callback, and finish() tears the overlay down once Finish is reached.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Steps are saved as their int value (Welcome is 0, Finish is 13) through Index, so reordering or
/// inserting members changes which step a saved game resumes at.
/// </summary>
public enum QuestStep : int
{
    Welcome,
    Select_Song,
    Click_Play,
    Click_Setting,
    Zoom_Camera,
    Record_Video,
    Follow_Emotion_Perfect,
    CrazyTime,
    View_Record,
    Back_To_Menu,
    View_Community,
    View_Upload_Music,
    Enjoy,
    Finish,
}

public class Guider : SingletonMono<Guider>
{
    /// <summary>
    /// Reading returns the cached step. Every assignment also writes it to the save data under
    /// SaveTag.GuideIndex, so the tutorial resumes at that step on the next launch.
    /// </summary>
    public QuestStep Index
    {
        get { return guideIndex; }
        set { guideIndex = value; DataManager.SetInt(SaveTag.GuideIndex, (int)guideIndex); }
    }

    public bool isAnnounceAppear { get; set; }

    [SerializeField]
    public GuiderRef reference;
    /// <summary>
    /// Highlight objects indexed by step number. Setups switch on ignore[1], [2], [8] and [9], so
    /// the array needs at least ten entries and those slots must not be null. The clearing loops
    /// skip null entries.
    /// </summary>
    public GameObject[] ignore;
    public GameObject ignoreContainer;
    public GameObject target;
    public GuiderBG bg;

    public Image glow;
    public Image hand;

    public CanvasGroup questCanvas; // Bold guider image
    public Image questBox;      // BG Frame
    public Text quest;          // Title
    public TextMeshProUGUI questText;   // Body

    /// <summary>
    /// Sub-step counter for the current quest. Setups reset it to 0, and most announce callbacks
    /// raise it to 1 to unlock the step's update. quest_6_update, quest_7_update and
    /// quest_12_update instead increment it per call to pick their next action.
    /// </summary>
    public int guideLevel;

    /// <summary>
    /// Backing value for Index. Awake assigns it directly, so restoring the saved step does not
    /// write it back.
    /// </summary>
    private QuestStep guideIndex;

    /// <summary>
    /// 163/255 is about 0.64, the dim level the background fades to while an announcement shows.
    /// </summary>
    private const float BG_COLOR_ALPHA  = 163 / 255f;
    private const float glowScaleDuration = 1f;     // 到Max size的时间
    private const float glowAlphaDuration = 1f;
    private const float handMoveDuration = 0.5f;

    /// <summary>
    /// Length in seconds of every announcement fade and slide.
    /// </summary>
    private const float QUEST_RUN_DURATION = 0.35f;
    /// <summary>
    /// Vertical offset the announcement title travels when it slides in or out.
    /// </summary>
    private const float DISTANCE    = 372f;

    /// <summary>
    /// Where the last runQuest slid the title from. deQuest slides it back there, so a panel leaves
    /// the way it came.
    /// </summary>
    private float start;
    /// <summary>
    /// Resting Y of the title for the current announcement.
    /// </summary>
    private float dest;

    /// <summary>
    /// True while an announcement or dismissal is animating. Every update handler except
    /// quest_5_update returns false at once while it is set, so calls made during a transition are
    /// dropped rather than queued.
    /// </summary>
    private bool _isProcessed;
    /// <summary>
    /// Hand start pose for the vertical pointer motion; the horizontal pose below is used together
    /// with a -90 degree rotation.
    /// </summary>
    private Vector3 handPosVertical   = new Vector3(38.58f, -111.2f, 0);
    private Vector3 handPosHorizontal = new Vector3(-113.51f, -40.2f, 0);

    /// <summary>
    /// Fade coroutine started when runQuest replaces a visible announcement, kept so deQuest can
    /// stop it.
    /// </summary>
    Coroutine routine;

    /// <summary>
    /// Two overlay images created for the CrazyTime step and destroyed when that step ends.
    /// </summary>
    private GameObject _quest7_go_1;
    private GameObject _quest7_go_2;

    private void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a first launch starts at
        // Welcome.
        guideIndex = (QuestStep)System.Enum.ToObject(typeof(QuestStep), PlayerPrefs.GetInt(SaveTag.GuideIndex, 0));
        guideLevel = 0;
        bg.img.color = new Color(0, 0, 0, 0);
        // Pushes the title DISTANCE below its scene position before any announcement runs.
        quest.GetComponent<RectTransform>().anchoredPosition = new Vector2(quest.GetComponent<RectTransform>().anchoredPosition.x, quest.GetComponent<RectTransform>().anchoredPosition.y - DISTANCE);
        // The panel starts transparent and inactive. runQuest's alpha == 0 check then picks the
        // slide-in path for the first announcement.
        questCanvas.alpha = 0;
        questCanvas.gameObject.SetActive(false);

        // Hides every highlight and the pointer until a step enables them.
        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }
        target.SetActive(false);
    }

    private void Start()
    {
        // Start runs after Awake, so Index already holds the restored step. Once the tutorial is
        // finished, the container and background are left as the scene has them.
        if (Index != QuestStep.Finish)
        {
            ignoreContainer.SetActive(true);
            bg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the saved step's setup only in its scene: the first three steps need MENU,
    /// Click_Setting through CrazyTime need PLAY_SOLO, and Finish runs regardless. View_Record
    /// through Enjoy have no case here, so calling Guide() at those steps does nothing.
    /// </summary>
    public void Guide()
    {
        switch (guideIndex)
        {
            case QuestStep.Welcome:
                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    quest_0();
                }
                break;
            case QuestStep.Select_Song:
                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    quest_1();
                }
                break;
            case QuestStep.Click_Play:
                if (GameManager.CurrentScene == GameScene.MENU)
                {
                    quest_2();
                }
                break;
            case QuestStep.Click_Setting:
                if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
                {
                    quest_3();
                }
                break;
            case QuestStep.Zoom_Camera:
                if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
                {
                    quest_4();
                }
                break;
            case QuestStep.Record_Video:
                if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
                {
                    quest_5();
                }
                break;
            case QuestStep.Follow_Emotion_Perfect:
                if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
                {
                    quest_6();
                }
                break;
            case QuestStep.CrazyTime:
                if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
                {
                    quest_7();
                }
                break;
            // A finished tutorial tears the overlay down again on each call, whatever the scene.
            case QuestStep.Finish:
                finish();
                break;
        }
    }

    /// <summary>
    /// Acts on the step passed in, not on Index, so a caller reporting an older step still runs
    /// that step's handler. Returns true only when the handler acted; Finish and any unlisted value
    /// return false.
    /// </summary>
    public bool UpdateQuest(QuestStep step)
    {
        switch (step)
        {
            case QuestStep.Welcome:
                return quest_0_update();
            case QuestStep.Select_Song:
                return quest_1_update();
            case QuestStep.Click_Play:
                return quest_2_update();
            case QuestStep.Click_Setting:
                return quest_3_update();
            case QuestStep.Zoom_Camera:
                return quest_4_update();
            case QuestStep.Record_Video:
                return quest_5_update();
            case QuestStep.Follow_Emotion_Perfect:
                return quest_6_update();
            case QuestStep.CrazyTime:
                return quest_7_update();
            case QuestStep.View_Record:
                return quest_8_update();
            case QuestStep.Back_To_Menu:
                return quest_9_update();
            case QuestStep.View_Community:
                return quest_10_update();
            case QuestStep.View_Upload_Music:
                return quest_11_update();
            case QuestStep.Enjoy:
                return quest_12_update();
            case QuestStep.Finish:
                break;
        }

        return false;
    }

    #region Animate

    /// Bold guider image and fade in/out
    private IEnumerator canvasAlpha(CanvasGroup canvas, bool asc, float duration, float delay, System.Action callback = null)
    {
        yield return new WaitForSeconds(delay);

        float length = duration;
        // The per-frame step is fixed from the first frame's deltaTime. At 60 fps, 0.0167 / 0.35
        // is about 0.048, so a fade from 0 to 1 takes about 21 frames and matches the duration
        // only while the frame rate stays steady. The loop ends when alpha reaches 1 (fading in)
        // or 0 (fading out), then runs the callback.
        float value = Time.deltaTime / duration;
        while (true)
        {
            length -= Time.deltaTime;
            if (asc)
            {
                canvas.alpha += value;

                if (canvas.alpha >= 1f)
                {
                    break;
                }
            }
            else
            {
                canvas.alpha -= value;

                if (canvas.alpha <= 0f)
                {
                    break;
                }
            }

            yield return null;
        }

        if (callback != null)
        {
            callback();
        }

        yield return null;
    }

    /// <summary>
    /// Restarts the pointer animation from scratch. Cancelling running glow and hand tweens first
    /// keeps repeated calls from stacking loops.
    /// </summary>
    private void runAnimTarget(bool isVertical, float zRotation = 0f)
    {
        if (LeanTween.isTweening(glow.gameObject))
        {
            LeanTween.cancel(glow.gameObject);
        }

        if (LeanTween.isTweening(hand.gameObject))
        {
            LeanTween.cancel(hand.gameObject);
        }

        glow.transform.localScale = Vector3.zero;
        glow.color = new Color(glow.color.r, glow.color.g, glow.color.b, 0);

        // Clamp loops restart from the reset values each cycle, so the glow repeatedly grows from
        // zero to 2.504318 scale and fades in over one second.
        LeanTween.scale(glow.gameObject, Vector3.one * 2.504318f, glowScaleDuration).setLoopClamp();
        LeanTween.alpha(glow.GetComponent<RectTransform>(), 1f, glowAlphaDuration).setLoopClamp();

        // Vertical mode bobs the hand between its start Y and -215. Horizontal mode turns it -90
        // degrees and bobs along X to -165. Both ping-pong every 0.5 s.
        if (isVertical)
        {
            hand.transform.localPosition = handPosVertical;
            hand.transform.localEulerAngles = Vector3.zero;
            LeanTween.moveLocalY(hand.gameObject, -215f, handMoveDuration).setLoopPingPong();
        }
        else
        {
            hand.transform.localPosition = handPosHorizontal;
            hand.transform.localEulerAngles = new Vector3(0, 0, -90f);
            LeanTween.moveLocalX(hand.gameObject, -165f, handMoveDuration).setLoopPingPong();
        }

        // Zero leaves the target's rotation untouched, so callers reset it to zero themselves
        // before passing 0.
        if (zRotation != 0f)
        {
            target.transform.localEulerAngles = new Vector3(0, 0, zRotation);
        }
    }
    /// Announce animation
    private void runQuest(bool fadeBackground, string temp, string s, float posY, bool isMoveUp, System.Action callback = null)
    {
        // Writes temp into the title and s into the body, then slides the panel to posY from
        // DISTANCE below (isMoveUp) or above. For example, posY -264.59 moving up starts at
        // -636.59.
        questCanvas.gameObject.SetActive(true);
        this.quest.text       = temp;
        this.questText.text   = s;
        dest    = posY;
        if (isMoveUp)
        {
            start = dest - DISTANCE;
        }
        else
        {
            start = dest + DISTANCE;
        }

        // A hidden panel snaps to start, fades in and slides to dest in 0.35 s, firing callback on
        // arrival.
        if (questCanvas.alpha == 0)
        {
            quest.transform.localPosition = new Vector3(quest.transform.localPosition.x, start, quest.transform.localPosition.z);
            StartCoroutine(canvasAlpha(questCanvas, true, QUEST_RUN_DURATION, 0f, null));
            LeanTween.moveLocalY(quest.gameObject, dest, QUEST_RUN_DURATION).setOnComplete(callback);
        }
        else
        {
            // A visible panel is replaced: it fades out and back in, slides DISTANCE away in the
            // travel direction and snaps to start. After a 0.45 s delay, past the 0.35 s exit, it
            // slides to dest, so callback fires about 0.8 s after the call.
            routine = StartCoroutine(canvasAlpha(questCanvas, false, QUEST_RUN_DURATION, 0f, () =>
            {
                routine = StartCoroutine(canvasAlpha(questCanvas, true, QUEST_RUN_DURATION, 0f, null));
            }));
            LeanTween.moveLocalY(quest.gameObject, isMoveUp ? (quest.transform.localPosition.y - DISTANCE) : (quest.transform.localPosition.y + DISTANCE), QUEST_RUN_DURATION).setOnComplete(() =>
            {
                quest.transform.localPosition = new Vector3(quest.transform.localPosition.x, start, quest.transform.localPosition.z);
            });
            LeanTween.moveLocalY(quest.gameObject, dest, QUEST_RUN_DURATION).setOnComplete(callback).delay = 0.45f;
        }

        if (fadeBackground)
        {
            // Only starts the dim fade when the background is fully transparent, so a back-to-back
            // announcement does not restart it.
            if (bg.img.color.a == 0)
            {
                LeanTween.alpha(bg.GetComponent<RectTransform>(), BG_COLOR_ALPHA, 0.175f);
            }
        }
    }

    /// <summary>
    /// Dismisses the current announcement. Cancelling every tween on the title also drops a pending
    /// runQuest slide and its callback, so a step interrupted mid-entry never gets guideLevel
    /// raised by that callback.
    /// </summary>
    private void deQuest(bool fadeBackground, System.Action callback = null)
    {
        LeanTween.cancel(quest.gameObject);
        // Stops the fade chain from a replacing runQuest so it cannot fade the panel back in after
        // dismissal.
        if (routine != null)
        {
            StopCoroutine(routine);
        }
        isAnnounceAppear = false;
        StartCoroutine(canvasAlpha(questCanvas, false, QUEST_RUN_DURATION, 0f, null));

        // The explicit cancel stops an ongoing dim fade before fading the background to
        // transparent.
        if (fadeBackground)
        {
            LeanTween.cancel(bg.GetComponent<RectTransform>());
            LeanTween.alpha(bg.GetComponent<RectTransform>(), 0f, QUEST_RUN_DURATION);
        }
        // The title slides back to the last start, and callback runs when it arrives 0.35 s later.
        if (callback != null)
        {
            LeanTween.moveLocalY(quest.gameObject, start, QUEST_RUN_DURATION).setOnComplete(callback);
        }
        else
        {
            LeanTween.moveLocalY(quest.gameObject, start, QUEST_RUN_DURATION);
        }
    }
    /// <summary>
    /// Swaps the text in place without animating the panel.
    /// </summary>
    private void updateQuestText(string temp, string s)
    {
        quest.text = temp;
        questText.text = s;
    }

    #endregion

    #region Quests

    //游玩教学
    void quest_0()
    {
        quest_0_setup();
    }

    void quest_0_setup()
    {
        guideLevel = 0;

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }

        int index = 0;

        switch (Background.Instance.BGType)
        {
            case BackgroundType.RED:
                index = 0;
                break;
            case BackgroundType.GREEN:
                index = 1;
                break;
            case BackgroundType.BLUE:
                index = 2;
                break;
            case BackgroundType.BROWN:
                index = 3;
                break;
        }

        // GetInt returns 0 for a missing key, so this three-note reward is granted only on the
        // first run, after which the flag blocks it.
        if (PlayerPrefs.GetInt("FirstInstall") == 0)
        {
            quest_0_reward();
            PlayerPrefs.SetInt("FirstInstall", 1);
        }
    }

    bool quest_0_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        // Once guideLevel is above zero, the step grants the reward again and moves straight to
        // the Click_Play setup, bypassing Select_Song.
        if (guideLevel > 0)
        {
            quest_0_reward();

            quest_2_setup();
            Index = QuestStep.Click_Play;
            return true;
        }
        return false;
    }

    void quest_0_reward()
    {
        GameManager.Notes += 3;
    }

    //选歌
    void quest_1()
    {
        quest_1_setup();
    }

    void quest_1_setup()
    {
        guideLevel = 0;
        bg.gameObject.SetActive(false);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }
        // Highlight slot 1 matches the Select_Song step value.
        ignore[1].SetActive(true);

        _isProcessed = true;
        // Title and body both use the same localized key. Arrival raises guideLevel so the next
        // quest_1_update can advance.
        runQuest(true, SGLocalizationManager.GetString("T_FIRST"), SGLocalizationManager.GetString("T_FIRST"), -264.59f, true, () =>
        {
            _isProcessed = false;
            guideLevel += 1;
        });
    }

    bool quest_1_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            // Index is written before the dismissal starts, so the saved step already points at
            // Click_Play while the panel slides out; the callback then starts that setup.
            Index = QuestStep.Click_Play;
            _isProcessed = true;
            deQuest(false, () => {
                _isProcessed = false;
                quest_2_setup();
            });
            return true;
        }
        return false;
    }

    //Click Play
    void quest_2()
    {
        quest_2_setup();
    }

    void quest_2_setup()
    {
        guideLevel = 0;
        bg.gameObject.SetActive(false);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }
        ignore[2].SetActive(true);

        _isProcessed = true;
        runQuest(true, SGLocalizationManager.GetString("T_PLAY_NOW"), SGLocalizationManager.GetString("T_PLAY_NOW"), -469.47f, true, () => {
            _isProcessed = false;
            guideLevel += 1;
        });
    }

    bool quest_2_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            foreach (GameObject go in ignore)
            {
                if (go != null)
                    go.SetActive(false);
            }
            // No setup follows in the callback: Click_Setting starts from Guide() once the play
            // scene is active.
            Index = QuestStep.Click_Setting;
            _isProcessed = true;
            deQuest(true, () => {
                _isProcessed = false;
            });
            return true;
        }
        return false;
    }

    //点击齿轮进入暂停界面
    void quest_3()
    {
        quest_3_setup();
    }

    void quest_3_setup()
    {
        guideLevel = 0;

        // Goes straight to quest_5_setup, which saves Follow_Emotion_Perfect and starts that
        // setup. Entering Click_Setting in the play scene therefore chains through to the emotion
        // step in one call.
        quest_5_setup();
    }

    bool quest_3_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            // Clears the dim panel, background tint and pointer before moving on. The dismissal
            // callback then runs quest_5_setup rather than quest_4_setup.
            BlackPanel.Active(false);

            bg.img.color = new Color(0, 0, 0, 0);
            target.SetActive(false);

            Index = QuestStep.Zoom_Camera;
            _isProcessed = true;
            deQuest(false, () => {
                _isProcessed = false;

                quest_5_setup();
            });
            return true;
        }

        return false;
    }

    //点击Zoom调整摄像头镜头拉伸
    void quest_4()
    {
        quest_4_setup();
    }

    void quest_4_setup()
    {
        guideLevel = 0;

        bg.gameObject.SetActive(true);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }

        IgnorePanel.Active(null);        

        _isProcessed = true;
        // The body appends TextMeshPro sprite 11. On arrival the pointer is placed 0.07 world
        // units left of the zoom slider with the horizontal hand motion.
        runQuest(false, SGLocalizationManager.GetString("T_ZOOM"), SGLocalizationManager.GetString("T_ZOOM") + " <sprite=11>", -1028.2f, true, () => {
            target.SetActive(true);
            target.transform.localEulerAngles = Vector3.zero;
            target.transform.position = new Vector3(reference.zoomSlider.transform.position.x-0.07f, reference.zoomSlider.transform.position.y, reference.zoomSlider.transform.position.z);
            runAnimTarget(false, 0f);

            _isProcessed = false;
            guideLevel += 1;
        });

        // Tries to advance three seconds later. If the announcement is still moving or guideLevel
        // is still 0, that single attempt returns false and is not repeated.
        StartCoroutine(waitToQuest5());
    }

    IEnumerator waitToQuest5()
    {
        yield return new WaitForSeconds(3f);
        UpdateQuest(QuestStep.Zoom_Camera);
        yield return null;
    }

    bool quest_4_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            target.SetActive(false);
            // Record_Video is saved, but quest_5_setup in the callback immediately moves on to
            // Follow_Emotion_Perfect.
            Index = QuestStep.Record_Video;
            _isProcessed = true;
            deQuest(false, () => {
                _isProcessed = false;

                quest_5_setup();
            });
            return true;
        }

        return false;
    }

    void quest_5()
    {
        quest_5_setup();
    }

    void quest_5_setup()
    {
        guideLevel = 0;

        quest_5_update();
    }

    /// <summary>
    /// Has no _isProcessed guard and always returns true. It saves Follow_Emotion_Perfect, starts
    /// that setup and calls finishTutorialButton on the dance manager.
    /// </summary>
    bool quest_5_update()
    {
        Index = QuestStep.Follow_Emotion_Perfect;
        quest_6_setup();
        FaceDanceManager.Instance.finishTutorialButton();
        return true;
    }

    void quest_6()
    {
        quest_6_setup();
    }

    void quest_6_setup()
    {
        guideLevel = 0;
        bg.gameObject.SetActive(false);
        IgnorePanel.Active(null);
        // Puts the dance manager into tutorial mode; quest_6_update acts on its first three
        // unblocked calls after this.
        FaceDanceManager.Instance.isTutorial = true;
    }

    /// <summary>
    /// Each unblocked call raises guideLevel before choosing what to do. Call 1 announces and
    /// pauses the game on arrival, call 2 calls Detect with an empty list, and call 3 moves to
    /// CrazyTime. Blocked calls return before the increment, so they do not count, and a fourth
    /// call returns false.
    /// </summary>
    bool quest_6_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        guideLevel++;
        if (guideLevel == 1)
        {
            _isProcessed = true;
            runQuest(false, SGLocalizationManager.GetString("T_EXPRESS"), SGLocalizationManager.GetString("T_EXPRESS"), -976.7f, true, () => {
                _isProcessed = false;
                FaceDanceManager.Instance.Pause();
            });
            return true;
        }
        else if (guideLevel == 2)
        {
            FaceDanceManager.Instance.Detect(new System.Collections.Generic.List<FaceActionType>());
            return true;
        }
        else if (guideLevel == 3)
        {
            Index = QuestStep.CrazyTime;
            _isProcessed = true;
            deQuest(false, () =>
            {
                _isProcessed = false;
                // The next setup resets guideLevel to 0, so quest_7_update starts counting again.
                FaceDanceManager.Instance.goCrazy();
                quest_7_setup();
            });
            return true;
        }
        return false;
    }

    void quest_7()
    {
        quest_7_setup();
    }

    void quest_7_setup()
    {
        guideLevel = 0;
        bg.gameObject.SetActive(false);
        IgnorePanel.Stop();

        FaceDanceManager.Instance.isTutorial = true;
    }

    bool quest_7_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        guideLevel++;
        if (guideLevel == 1)
        {
            _isProcessed = true;
            runQuest(false, SGLocalizationManager.GetString("T_CRAZY_TIME"), SGLocalizationManager.GetString("T_CRAZY_TIME_2"), -673.2f, true, () => { _isProcessed = false;});

            // Loads and shows two overlay images. After SetParent, scale and local position are
            // set explicitly, so they sit at fixed offsets inside the guider and fade in from
            // transparent over 0.5 s.
            _quest7_go_1 = Instantiate(Resources.Load<GameObject>("Prefabs/Guider/CrazyTimeGuilder"));
            _quest7_go_1.transform.SetParent(this.transform);
            _quest7_go_1.transform.localScale = Vector3.one;
            _quest7_go_1.transform.localPosition = new Vector3(-312.9f, -223.17f, 0);
            _quest7_go_1.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            LeanTween.alpha(_quest7_go_1.GetComponent<RectTransform>(), 1f, 0.5f);

            _quest7_go_2 = Instantiate(Resources.Load<GameObject>("Prefabs/Guider/CrazyTimeGuilder 2"));
            _quest7_go_2.transform.SetParent(this.transform);
            _quest7_go_2.transform.localScale = Vector3.one;
            _quest7_go_2.transform.localPosition = new Vector3(406.8f, -376.5f, 0);
            _quest7_go_2.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            LeanTween.alpha(_quest7_go_2.GetComponent<RectTransform>(), 1f, 0.5f);
            return true;
        }
        else if (guideLevel >= 2)
        {
            Index = QuestStep.View_Record;
            _isProcessed = true;
            if (_quest7_go_1 != null)
            {
                // When each fade ends, the lambda destroys the overlay held in the field and
                // clears that field.
                LeanTween.alpha(_quest7_go_1.GetComponent<RectTransform>(), 0f, 0.5f).setOnComplete(() => {
                    Destroy(_quest7_go_1);
                    _quest7_go_1 = null;
                });
            }
            if (_quest7_go_2 != null)
            {
                LeanTween.alpha(_quest7_go_2.GetComponent<RectTransform>(), 0f, 0.5f).setOnComplete(() => {
                    Destroy(_quest7_go_2);
                    _quest7_go_2 = null;
                });
            }
            deQuest(false, () => {
                _isProcessed = false;
                FaceDanceManager.Instance.isTutorial = false;

                Index = QuestStep.Finish;
            });
            return true;
        }
        return false;
    }

    void quest_8()
    {
        quest_8_setup();
    }

    void quest_8_setup()
    {
        guideLevel = 0;

        // Tutorial mode on the dance manager is cleared only in the play scene.
        if (GameManager.CurrentScene == GameScene.PLAY_SOLO)
        {
            FaceDanceManager.Instance.isTutorial = false;
        }

        IgnorePanel.Active(null);
        bg.gameObject.SetActive(false);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }
        // Highlight slot 8 matches the View_Record step value.
        ignore[8].SetActive(true);

        _isProcessed = true;

        runQuest(true, SGLocalizationManager.GetString("T_RECORD"), SGLocalizationManager.GetString("T_RECORD_2"), -705.8f, true, () =>
        {
            _isProcessed = false;
            guideLevel += 1;
        });

        // Advances after three seconds if the announcement has arrived by then.
        StartCoroutine(waitToQuest9());
    }

    IEnumerator waitToQuest9()
    {
        yield return new WaitForSeconds(3f);
        UpdateQuest(QuestStep.View_Record);
        yield return null;
    }

    bool quest_8_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            // Back_To_Menu is saved. After the fade, the ignore panel is stopped and quest_9_setup
            // runs.
            Index = QuestStep.Back_To_Menu;
            _isProcessed = true;
            deQuest(true, () =>
            {
                _isProcessed = false;
                IgnorePanel.Stop();
                quest_9_setup();
            });
            return true;
        }
        return false;
    }

    void quest_9()
    {
        quest_9_setup();
    }

    void quest_9_setup()
    {
        guideLevel = 0;
        bg.gameObject.SetActive(false);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }
        ignore[9].SetActive(true);

        _isProcessed = true;
        // Slides down from above because isMoveUp is false. On arrival the pointer sits on the
        // back-to-menu button, rotated 583.5 degrees, with the vertical hand motion.
        runQuest(true, SGLocalizationManager.GetString("T_EXPLORE") + "       ", SGLocalizationManager.GetString("T_EXPLORE") + " <sprite=1>", -655.3f, false, () =>
        {
            _isProcessed = false;
            guideLevel += 1;

            target.SetActive(true);
            target.transform.localEulerAngles = Vector3.zero;
            target.transform.position = reference.backToMenuBtn.transform.position;
            runAnimTarget(true, 583.5f);
        });
    }

    bool quest_9_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            target.SetActive(false);
            // Only the flag is cleared in this callback; no next setup is started.
            Index = QuestStep.View_Community;
            _isProcessed = true;
            deQuest(true, () =>
            {
                _isProcessed = false;
            });
            return true;
        }
        return false;
    }

    void quest_10()
    {
        quest_10_setup();
    }
    void quest_10_setup()
    {
        guideLevel = 0;

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }

        IgnorePanel.Active(null);

        _isProcessed = true;
        // The background is not dimmed here. On arrival the pointer moves onto the community
        // button with the vertical motion.
        runQuest(false, SGLocalizationManager.GetString("T_COMMUNITY"), SGLocalizationManager.GetString("T_COMMUNITY_2"), -433.57f, true, () =>
        {
            _isProcessed = false;
            guideLevel += 1;

            target.SetActive(true);
            target.transform.localEulerAngles = Vector3.zero;
            target.transform.position = new Vector3(reference.community.transform.position.x, reference.community.transform.position.y, reference.community.transform.position.z);
            runAnimTarget(true, 0f);
        });

        // Also schedules an UpdateQuest(View_Community) call through Supports.doSomething with 4f.
        // If the panel has arrived by then, the step advances without user input.
        StartCoroutine(Supports.doSomething(4f, () =>
        {
            UpdateQuest(QuestStep.View_Community);
        }));
    }

    bool quest_10_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            // Hides the pointer and stops the ignore panel, then saves View_Upload_Music and
            // starts its setup after the panel leaves.
            target.SetActive(false);
            IgnorePanel.Stop();
            Index = QuestStep.View_Upload_Music;
            _isProcessed = true;
            deQuest(true, () =>
            {
                _isProcessed = false;
                quest_11_setup();
            });
            return true;
        }
        return false;
    }

    void quest_11()
    {
        quest_11_setup();
    }
    void quest_11_setup()
    {
        guideLevel = 0;
        bg.gameObject.SetActive(false);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }

        IgnorePanel.Active(null);

        _isProcessed = true;
        // On arrival the pointer is placed 0.15 world units below the upload button's centre.
        runQuest(true, SGLocalizationManager.GetString("T_UPLOAD"), SGLocalizationManager.GetString("T_UPLOAD_2"), -403.57f, true, () =>
        {
            _isProcessed = false;
            guideLevel += 1;

            target.SetActive(true);
            target.transform.localEulerAngles = Vector3.zero;
            target.transform.position = new Vector3(reference.uploadMusicBtn.transform.position.x, reference.uploadMusicBtn.transform.position.y - 0.15f, reference.uploadMusicBtn.transform.position.z);
            runAnimTarget(true, 0f);
        });

        // Same scheduled advance as the community step, here for View_Upload_Music.
        StartCoroutine(Supports.doSomething(4f, () =>
        {
            UpdateQuest(QuestStep.View_Upload_Music);
        }));
    }

    bool quest_11_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        if (guideLevel > 0)
        {
            target.SetActive(false);
            IgnorePanel.Stop();
            Index = QuestStep.Enjoy;
            _isProcessed = true;
            deQuest(true, () =>
            {
                _isProcessed = false;
                quest_12_setup();
            });
            return true;
        }
        return false;
    }

    void quest_12()
    {
        quest_12_setup();
    }
    void quest_12_setup()
    {
        guideLevel = 0;

        IgnorePanel.Active(null);

        foreach (GameObject go in ignore)
        {
            if (go != null)
                go.SetActive(false);
        }

        _isProcessed = true;
        // On arrival this reruns the hand animation without repositioning or showing the target,
        // then starts a three-second advance.
        runQuest(true, SGLocalizationManager.GetString("T_ENJOY") + " #FaceDance", SGLocalizationManager.GetString("T_ENJOY_2") + " <sprite=12>", -433.57f, true, () =>
        {
            _isProcessed = false;
            runAnimTarget(true, 0f);

            StartCoroutine(waitToFinishQuest14());
        });

        // Together with waitToFinishQuest14, this can call UpdateQuest(Enjoy) twice;
        // quest_12_update acts only on the first unblocked call.
        StartCoroutine(Supports.doSomething(4f, () =>
        {
            UpdateQuest(QuestStep.Enjoy);
        }));
    }

    bool quest_12_update()
    {
        if (_isProcessed)
        {
            return false;
        }

        // guideLevel reaches 1 only once per setup, so later calls return false and finish()
        // cannot run twice from here.
        guideLevel++;
        if (guideLevel == 1)
        {
            IgnorePanel.Stop();
            Index = QuestStep.Finish;

            _isProcessed = true;
            deQuest(true, () =>
            {
                _isProcessed = false;
                // After the panel leaves, the overlay is torn down, reward ads are checked, and a
                // Fabric Answers custom event marks the tutorial as finished.
                finish();
                Ads.Instance.checkAndShowRewardAds();
                Fabric.Answers.Answers.LogCustom("Tutorial Finished", null);
            });
            return true;
        }

        return false;
    }

    IEnumerator waitToFinishQuest14()
    {
        yield return new WaitForSeconds(3f);
        UpdateQuest(QuestStep.Enjoy);
        yield return null;
    }

    void finish()
    {
        StartCoroutine(waitToDesTroyAll());
    }

    /// <summary>
    /// Waits two seconds, longer than the 0.35 s dismissal, then hides the overlay parts and
    /// destroys every child of the guider, including the announcement panel. Unity defers Destroy
    /// to the end of the frame, so destroying children while iterating the transform is allowed.
    /// </summary>
    IEnumerator waitToDesTroyAll()
    {
        yield return new WaitForSeconds(2f);

        LeanTween.cancel(target.gameObject);

        ignoreContainer.SetActive(false);
        bg.gameObject.SetActive(false);
        target.gameObject.SetActive(false);
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    #endregion
}
