using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rhythm game's message box: a title, a text and one or two buttons on the board, over the
/// dimmed BlackPanel. While it shows, the back key runs its "no" choice (a modal box ignores the
/// back key).
/// </summary>
public class PopupConfirmPanel : SingletonMono<PopupConfirmPanel>
{
    private const float FADE_TIME = 0.2f;

    public GameObject board;
    public Text titleTxt;
    public Text contentTxt;
    public Button yesBtn;
    public Button noBtn;
    public Text yesTxt;
    public Text noTxt;

    private Action _onClose;

    /// <summary>
    /// Shows the box. twoButtons shows the "no" button too; onYes and onNo run on their buttons
    /// (a missing one just closes the box); onClose runs when the box is closed. Empty button
    /// texts keep the board's own labels.
    /// </summary>
    public void Active(string title, string content, bool twoButtons, Action onYes, Action onClose = null, Action onNo = null, bool isEffect = false, string yesText = "", string noText = "")
    {
        Show(title, content, twoButtons, onYes, onClose, onNo, isEffect, yesText, noText, false);
    }

    /// <summary>
    /// A one-button box that only its button closes.
    /// </summary>
    public void ActiveModel(string title, string content, Action onOk, Action onClose = null, Action onNo = null, bool isEffect = false, string okText = "", string noText = "")
    {
        Show(title, content, false, onOk, onClose, onNo, isEffect, okText, noText, true);
    }

    /// <summary>
    /// Two buttons: agree runs onAgree, the other one closes the box.
    /// </summary>
    public void Active2Buttons(string title, string content, bool isEffect, string yesText, string noText, Action onAgree)
    {
        Show(title, content, true, onAgree, null, null, isEffect, yesText, noText, false);
    }

    /// <summary>
    /// Closes the box at once, with the dimming.
    /// </summary>
    public void Stop()
    {
        Close(true, false, null);
    }

    /// <summary>
    /// Closes the box; stopBlackPanel also fades the dimming out (false keeps it for what opens
    /// next). onComplete runs after the box is closed.
    /// </summary>
    public void StopWithEffect(bool stopBlackPanel = true, Action onComplete = null)
    {
        Close(stopBlackPanel, true, onComplete);
    }

    private void Show(string title, string content, bool twoButtons, Action onYes, Action onClose, Action onNo, bool isEffect, string yesText, string noText, bool modal)
    {
        _onClose = onClose;
        titleTxt.text = title;
        contentTxt.text = content;
        if (!string.IsNullOrEmpty(yesText))
        {
            yesTxt.text = yesText;
        }
        if (!string.IsNullOrEmpty(noText))
        {
            noTxt.text = noText;
        }

        yesBtn.onClick.RemoveAllListeners();
        yesBtn.onClick.AddListener(() => Choose(onYes));
        noBtn.onClick.RemoveAllListeners();
        noBtn.onClick.AddListener(() => Choose(onNo));
        noBtn.gameObject.SetActive(twoButtons);

        if (BlackPanel._instance != null)
        {
            if (isEffect)
            {
                BlackPanel.ActiveAndFade(FADE_TIME);
            }
            else
            {
                BlackPanel.Active();
            }
        }
        board.SetActive(true);

        GameManager.hasOtherPopupShown = true;
        if (modal)
        {
            GameManager.OnBackButtonPressed = () => { };
        }
        else
        {
            GameManager.OnBackButtonPressed = () => Choose(twoButtons ? onNo : null);
        }
    }

    private void Choose(Action choice)
    {
        if (choice != null)
        {
            choice();
        }
        else
        {
            StopWithEffect();
        }
    }

    private void Close(bool stopBlackPanel, bool fade, Action onComplete)
    {
        board.SetActive(false);
        if (stopBlackPanel)
        {
            GameManager.hasOtherPopupShown = false;
            if (BlackPanel._instance != null)
            {
                if (fade)
                {
                    BlackPanel.StopAndFade(FADE_TIME);
                }
                else
                {
                    BlackPanel.Stop();
                }
            }
        }
        Action onClose = _onClose;
        _onClose = null;
        if (onClose != null)
        {
            onClose();
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
