using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "finding players" screen of the online lobby: it slides in over everything with two lines
/// of text, the second one with running dots, and slides out when the search ends. It sits on its
/// own Canvas; the caller of StopFinding puts that canvas back behind the other panels.
/// </summary>
public class PanelFinding : MonoBehaviour
{
    /// <summary>
    /// Canvas order that puts the finding screen above the lobby's other canvases.
    /// </summary>
    private const int SORTING_ORDER_TOP = 10;
    private const int MAX_DOTS = 3;

    public CanvasGroup CanvasGroupFinding;
    public RectTransform RectContent;
    public Text TextFinding1;
    public Text TextFinding2;

    private string _line2 = string.Empty;
    private Coroutine _coroutineDots;

    public void ActiveFinding(string line1, string line2)
    {
        Constant.isFinding = true;
        _line2 = line2 ?? string.Empty;
        TextFinding1.text = line1;
        TextFinding2.text = _line2;

        gameObject.SetActive(true);
        GetComponent<Canvas>().sortingOrder = SORTING_ORDER_TOP;
        CanvasGroupFinding.DOKill();
        RectContent.DOKill();
        CanvasGroupFinding.alpha = 0f;
        CanvasGroupFinding.blocksRaycasts = true;
        CanvasGroupFinding.DOFade(1f, OnlineManagerVariable.TIME_FADE_TURN_ON);
        RectContent.anchoredPosition = new Vector2(OnlineManagerVariable.DISTANCE_INIT, RectContent.anchoredPosition.y);
        RectContent.DOAnchorPosX(0f, OnlineManagerVariable.TIME_MOVE_FINDING);

        if (_coroutineDots != null)
        {
            StopCoroutine(_coroutineDots);
        }
        _coroutineDots = StartCoroutine(RunDots());
    }

    /// <summary>
    /// onDone runs once the screen has slid out, or at once when no search is shown.
    /// </summary>
    public void StopFinding(Action onDone)
    {
        if (_coroutineDots != null)
        {
            StopCoroutine(_coroutineDots);
            _coroutineDots = null;
        }

        if (!Constant.isFinding || !gameObject.activeInHierarchy)
        {
            Constant.isFinding = false;
            CanvasGroupFinding.alpha = 0f;
            CanvasGroupFinding.blocksRaycasts = false;
            if (onDone != null)
            {
                onDone();
            }
            return;
        }

        Constant.isFinding = false;
        CanvasGroupFinding.DOKill();
        RectContent.DOKill();
        RectContent.DOAnchorPosX(-OnlineManagerVariable.DISTANCE_INIT, OnlineManagerVariable.TIME_MOVE_FINDING_OUT);
        CanvasGroupFinding.DOFade(0f, OnlineManagerVariable.TIME_FADE_TURN_OFF).OnComplete(() =>
        {
            CanvasGroupFinding.blocksRaycasts = false;
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    IEnumerator RunDots()
    {
        int dots = 0;
        while (true)
        {
            TextFinding2.text = _line2 + new string('.', dots);
            dots = (dots + 1) % (MAX_DOTS + 1);
            yield return new WaitForSeconds(OnlineManagerVariable.TIME_RUN_DOT);
        }
    }
}
