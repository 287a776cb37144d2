using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The online lobby's top bar. Its profile button reopens the login panel to change the name and
/// picture; isAllowEditGender then sends the player on to the gender choice as well.
/// </summary>
public class TopBarManager : MonoBehaviour
{
    public CanvasGroup CanvasGroupTopBar;
    public Button BtnEditProfile;

    /// <summary>
    /// True while the player edits his lobby profile from this bar.
    /// </summary>
    public bool isAllowEditGender;

    void Awake()
    {
        BtnEditProfile.onClick.AddListener(BtnEditProfile_Click);
    }

    public void TurnOnPanel(Action onDone = null)
    {
        isAllowEditGender = false;
        gameObject.SetActive(true);
        CanvasGroupTopBar.alpha = 0f;
        CanvasGroupTopBar.interactable = false;
        CanvasGroupTopBar.DOFade(1f, OnlineManagerVariable.TIME_FADE_TURN_ON).OnComplete(() =>
        {
            CanvasGroupTopBar.interactable = true;
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    public void TurnOffPanel(Action onDone = null)
    {
        CanvasGroupTopBar.alpha = 1f;
        CanvasGroupTopBar.interactable = false;
        CanvasGroupTopBar.DOFade(0f, OnlineManagerVariable.TIME_FADE_TURN_OFF).OnComplete(() =>
        {
            gameObject.SetActive(false);
            if (onDone != null)
            {
                onDone();
            }
        });
    }

    public void BtnEditProfile_Click()
    {
        Sounds.PlaySound(SoundAudio.ButtonClicked);
        OnlineManager manager = OnlineManager.Instance;
        manager.ResetTweenDelayCallSendRequest();
        MatchMakingPlayer.Instance.OnActionHandleGetResultFromeServer = delegate { };
        manager.PanelFinding.StopFinding(() => { manager.PanelFinding.GetComponent<Canvas>().sortingOrder = -1; });
        if (manager.PanelChallenge.gameObject.activeInHierarchy)
        {
            manager.PanelChallenge.TurnOffPanel();
        }
        if (manager.PanelQuickPlay.gameObject.activeInHierarchy)
        {
            manager.PanelQuickPlay.TurnOffPanel();
        }

        TurnOffPanel();
        isAllowEditGender = true;
        manager.PanelLogin.TurnOnPanel();
    }
}
