/*
 * Drives the pre-game screen. In multiplayer, Start wires the filter and waiting panels and both
 * ready buttons, then runs a per-second countdown that readies the player automatically near its
 * end. Readying sends start messages through GameSparkController, and un-readying sends clear and
 * un-start messages. In single play the filter panel is shown at once, and its play button swaps
 * to the play canvas and activates FaceDanceManager. Panel switches go through ChangeCanvasGroup.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ManagerScenePlay : SingletonMono<ManagerScenePlay>
{
    public bool isMeReady;
    public VisageFilterController visageController;
    public CanvasGroup playCanvas;
    public CanvasGroup filterCanvas;
    public CanvasGroup waitingCanvas;
    public CanvasGroup opponentCanvas;

    public Button filterBtn;
    public Button waitingBtn;
    public Button readyWaitingBtn;
    public Button readyFilterBtn;

    public GameObject checkReadyWaitingObj;
    public GameObject checkReadyFilterObj;

    public Sprite readySpr;
    public Sprite unReadySpr;

    public Image bgReadyMeImg;
    public Image bgReadyOpponentImg;

    public Text txtCountWaiting;
    public Text txtFilterWaiting;

    public Button playSingleBtn;

    /// <summary>
    /// These are countdown seconds. RunTimeText decrements before it displays, so the first text
    /// shows 29.
    /// </summary>
    int timeCount = 30;

    public UIFilter uiFilter;

    void Awake()
    {
        playCanvas.alpha = 0;
        visageController.cameraEnable();
    }

    void Start()
    {
        if (FaceDanceManager.isMultiplayer)
        {
            // Init
            filterBtn.onClick.AddListener(FilterPanelClick);
            waitingBtn.onClick.AddListener(WaitingPanelClick);
            readyWaitingBtn.onClick.AddListener(ReadyClick);
            readyFilterBtn.onClick.AddListener(ReadyClick);

            // Start Time
            StartCoroutine(RunTimeText());

            uiFilter.backBtn.SetActive(true);
            uiFilter.readyBtn.SetActive(true);
            uiFilter.playBtn.SetActive(false);
        }
        else
        {
            playSingleBtn.onClick.AddListener(PlaySingle_Click);
            playCanvas.alpha = 0;
            filterCanvas.alpha = 1;
            filterCanvas.gameObject.SetActive(true);

            uiFilter.backBtn.SetActive(false);
            uiFilter.readyBtn.SetActive(false);
            uiFilter.playBtn.SetActive(true);
        }
    }

    void FilterPanelClick()
    {
        ChangeCanvasGroup(waitingCanvas, filterCanvas);
    }

    void WaitingPanelClick()
    {
        ChangeCanvasGroup(filterCanvas, waitingCanvas);
    }

    /// <summary>
    /// _to is the group faded out over one second and then deactivated, and _from is the group
    /// faded in. When _from is null the call only hides _to. The fade-in waits 0.5 s, so the two
    /// fades overlap during the second half of the fade-out.
    /// </summary>
    public void ChangeCanvasGroup(CanvasGroup _to, CanvasGroup _from = null)
    {
        Sounds.PlaySound(SoundAudio.IconClicked);

        _to.DOFade(0, 1).OnComplete(delegate
        {
            _to.gameObject.SetActive(false);
        });

        if (_from == null)
            return;

        _from.gameObject.SetActive(true);
        // Resetting alpha to 0 makes the fade start from invisible even if the group was left
        // visible earlier.
        _from.alpha = 0;
        _from.DOFade(1, 1).SetDelay(0.5f).OnComplete(delegate
        {
        });
    }

    void ReadyClick()
    {
        Sounds.PlaySound(SoundAudio.IconClicked);

        // Each click toggles the flag, so this one handler both readies and un-readies, and both
        // check marks follow the flag.
        isMeReady = !isMeReady;
        checkReadyFilterObj.SetActive(isMeReady);
        checkReadyWaitingObj.SetActive(isMeReady);

        // Play 3 2 1
        if (isMeReady)
        {
            // Change display
            bgReadyMeImg.DOFade(0, 0.3f).OnComplete(delegate
            {
                bgReadyMeImg.sprite = readySpr;
                bgReadyMeImg.DOFade(1, 0.3f);
            });

            SingletonPersistent<GameSparkController>.Instance.SendOtherItem();

            // The start message is sent three times, at 0s, 1.5s and 3s; a pending send is skipped
            // if the player has un-readied before it fires.
            float delay = 1.5f;
            for (int i = 0; i < 3; i++)
            {
                StartCoroutine(DelayAction(i * delay, delegate
                {
                    if (isMeReady)
                        SingletonPersistent<GameSparkController>.Instance.SendStartMessage();
                }));
            }
        }
        else
        {
            // Change display
            bgReadyMeImg.DOFade(0, 0.3f).OnComplete(delegate
            {
                bgReadyMeImg.sprite = unReadySpr;
                bgReadyMeImg.DOFade(1, 0.3f);
            });

            SingletonPersistent<GameSparkController>.Instance.SendClearItem();
            // The un-start message is sent three times at once, unlike the spaced start messages.
            for (int i = 0; i < 3; i++)
                SingletonPersistent<GameSparkController>.Instance.SendUnStartMessage();
        }
    }

    IEnumerator DelayAction(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// The opponent's sprite is set immediately, without the fade used for the player's own
    /// background.
    /// </summary>
    public void CheckReadyOpponent(bool _isReady)
    {
        if (_isReady)
        {
            bgReadyOpponentImg.sprite = readySpr;
        }
        else
        {
            bgReadyOpponentImg.sprite = unReadySpr;
        }
    }

    IEnumerator RunTimeText()
    {
        while (true)
        {
            timeCount--;
            string txt = SGLocalizationManager.GetString("READY") + " " + timeCount+ "s";
            txtCountWaiting.text = txt;
            txtFilterWaiting.text = txt;

            if (timeCount <= 0)
            {
                timeCount = 0;
                CancelInvoke("RunTimeText");
            }

            yield return new WaitForSeconds(1);

            // This check runs after each one-second wait. Once timeCount is 2 (after 28 ticks) and
            // the player is still not ready, ReadyClick readies them. It fires again on a later
            // tick only if they un-ready in the meantime.
            if (timeCount < 3 && !isMeReady)
            {
                ReadyClick();
            }

            // The loop ends one second after the text shows 0s.
            if (timeCount <= 0)
                break;
        }
    }

    void PlaySingle_Click()
    {
        Sounds.PlaySound(SoundAudio.IconClicked);
        // Fades the filter canvas out and the play canvas in, then starts the game.
        ChangeCanvasGroup(filterCanvas, playCanvas);
        SingletonMono<FaceDanceManager>.Instance.Active();
    }
}
