/*
 * Shows one found player at a time from MatchMakingPlayer.listPlayerInfo and lets the player spend
 * a challenge on them. The challenge count lives in GameManager.TotalChallenge. A click spends one
 * at once, starts that player's Waiting countdown and caches the player in GameManager, and a
 * failed SendNotification request undoes all three. RefreshStatus runs every frame while a page is
 * shown and decides which overlay is visible and whether the button works. OnlineManager opens
 * this panel when a search returns players, and the gender button leaves it for a new search.
 */
using System;
using DG.Tweening;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The found players, one page each (ScrollManagerListOnline turns the pages), with the button
/// that challenges the player shown. A challenge waits TIME_WAITING seconds for an answer, then
/// GameManager moves it on to a retry countdown.
/// </summary>
public class PanelChallenge : MonoBehaviour
{
    public static PanelChallenge Instance;

    public CanvasGroup CanvasGroupChallenge;
    public Button BtnChallenge;
    public Button BtnChallengeGender;
    public Image ImgCircleFilledWaiting;
    public Image ImgCircleFilledRetry;
    public GameObject GOWaiting;
    public GameObject GORetry;
    public GameObject GONotEnoughChallenge;
    public Text TextTotalChallenge;

    /// <summary>
    /// The player on the page shown; null until a page is shown.
    /// </summary>
    public PlayerInfo CurrentPlayerInfo;

    void Awake()
    {
        Instance = this;
        BtnChallenge.onClick.AddListener(BtnChallenge_Click);
        BtnChallengeGender.onClick.AddListener(BtnChallengeGender_Click);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        // Countdowns run out and change state while the page is shown.
        if (CurrentPlayerInfo != null)
        {
            RefreshStatus();
        }
    }

    public void TurnOnPanel(Action onDone = null)
    {
        CanvasGroupChallenge.gameObject.SetActive(true);
        CanvasGroupChallenge.alpha = 0f;
        CanvasGroupChallenge.interactable = false;

        // Only the first opening picks page 0; later openings keep the page already shown, and an
        // empty list leaves CurrentPlayerInfo null.
        if (CurrentPlayerInfo == null && MatchMakingPlayer.Instance.listPlayerInfo.Count > 0)
        {
            HandleActiveCurrentPage(0);
        }

        CanvasGroupChallenge.DOFade(1f, OnlineManagerVariable.TIME_FADE_TURN_ON).OnComplete(() =>
        {
            // Clicks stay blocked until the fade has finished.
            CanvasGroupChallenge.interactable = true;
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    public void TurnOffPanel(Action onDone = null)
    {
        CanvasGroupChallenge.gameObject.SetActive(true);
        CanvasGroupChallenge.alpha = 1f;
        CanvasGroupChallenge.interactable = false;

        CanvasGroupChallenge.DOFade(0f, OnlineManagerVariable.TIME_FADE_TURN_OFF).OnComplete(() =>
        {
            CanvasGroupChallenge.gameObject.SetActive(false);
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    /// <summary>
    /// Shows the player at this index of MatchMakingPlayer.listPlayerInfo.
    /// </summary>
    public void HandleActiveCurrentPage(int index)
    {
        // An out-of-range index is ignored, so the previous page stays shown.
        if (index < 0 || index >= MatchMakingPlayer.Instance.listPlayerInfo.Count)
        {
            return;
        }

        CurrentPlayerInfo = MatchMakingPlayer.Instance.listPlayerInfo[index];
        RefreshStatus();
    }

    int TotalChallenge
    {
        get { return SingletonMono<GameManager>.Instance.TotalChallenge; }
        set { SingletonMono<GameManager>.Instance.TotalChallenge = value; }
    }

    /// <summary>
    /// Needs CurrentPlayerInfo to be set. A countdown that has reached 0 counts as neither waiting
    /// nor retry. For example, with 1 challenge left and no countdown, the button is enabled; after
    /// a click the count is 0 and waiting is true. The not-enough notice only shows when no
    /// countdown is running.
    /// </summary>
    void RefreshStatus()
    {
        bool waiting = CurrentPlayerInfo.StatusChallengeUser == StatusChallenge.Waiting && CurrentPlayerInfo.TimeCountDown > 0;
        bool retry = CurrentPlayerInfo.StatusChallengeUser == StatusChallenge.Retry && CurrentPlayerInfo.TimeCountDown > 0;
        bool notEnough = TotalChallenge <= 0;

        GOWaiting.SetActive(waiting);
        GORetry.SetActive(retry);
        GONotEnoughChallenge.SetActive(!waiting && !retry && notEnough);
        BtnChallenge.interactable = !waiting && !retry && !notEnough;
        TextTotalChallenge.text = TotalChallenge.ToString();
    }

    /// <summary>
    /// Sends the challenge and spends one; the server's refusal gives it back.
    /// </summary>
    public void BtnChallenge_Click()
    {
        // This repeats the button's own state check, so a direct call during a countdown or with
        // no challenges left does nothing.
        if (CurrentPlayerInfo == null || !BtnChallenge.interactable)
        {
            return;
        }

        Sounds.PlaySound(SoundAudio.ButtonClicked);
        // The response may arrive after the page has changed, so the callback works on this
        // captured player rather than on CurrentPlayerInfo.
        PlayerInfo player = CurrentPlayerInfo;
        GameManager manager = SingletonMono<GameManager>.Instance;
        // The challenge is spent before the request. The RefreshStatus below then disables the
        // button, so a second click cannot send the same challenge twice.
        TotalChallenge = TotalChallenge - 1;
        player.AddTimeCountDown(StatusChallenge.Waiting);
        player.OnActionCountDownComplete = manager.RemoveListPlayerInfoCache;
        manager.AddListPlayerInfoCache(player);
        ImgCircleFilledWaiting.fillAmount = 0f;
        RefreshStatus();

        new LogEventRequest_SendNotification()
            .Set_target_player_id(player.id)
            .Send(res =>
            {
                if (!res.HasErrors)
                {
                    return;
                }

                Debug.LogError("SendNotification error: " + res.Errors.JSON);
                // A zero countdown makes RefreshStatus show this player as free again.
                player.TimeCountDown = 0;
                // The callback is detached and the cache entry is removed by id directly.
                player.OnActionCountDownComplete = null;
                manager.ListPlayerInfoCache.RemoveAll(p => p.id == player.id);
                TotalChallenge = TotalChallenge + 1;
            });
    }

    /// <summary>
    /// Goes back to the gender choice to challenge other players.
    /// </summary>
    public void BtnChallengeGender_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        OnlineManager.Instance.isLockScrollInGender = true;
        // Cancels any pending search repeat or result display, so OnlineManager.ShowResult cannot
        // reopen this panel after it has been left.
        OnlineManager.Instance.ResetTweenDelayCallSendRequest();
        TurnOffPanel();
        OnlineManager.Instance.TopBarManager.TurnOffPanel();
        OnlineManager.Instance.PanelSelectSex.TurnOnPanel();
    }
}
