using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using Zalvevik.Common.Popup;

/// <summary>
/// Shared show/hide animation for popups: a dimmed backdrop, a fade and a scale bounce over 0.15 s.
/// PopupManager creates a fresh copy from its prefab for every show, and Hide() destroys it once
/// the hide animation ends.
/// </summary>
public abstract class BasePopup : BaseView
{
    public RectTransform root;
    public CanvasGroup canvasGroup;
    public Image ImgBlackBg;
    public Button BtnClose;

    private const float effect_time = 0.15f;

    /// <summary>
    /// Alpha 200 of 255 dims the background to about 78 %.
    /// </summary>
    private Color32 COLOR_BLACK = new Color32(0, 0, 0, 200);
    private Color32 COLOR_TRANSPARENT = new Color32(0, 0, 0, 0);

    private PopupManager _popupManager;
    private bool _isHiding;

    public abstract string PopupName { get; }

    public virtual bool HasSupportBackKey
    {
        get
        {
            return true;
        }
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        if (BtnClose != null)
        {
            BtnClose.onClick.AddListener(() =>
            {
                HidePopupSelf();
            });
        }
    }

    public void InitRoot(PopupManager popupManager)
    {
        _popupManager = popupManager;
    }

    /// <summary>
    /// PopupManager has already waited the delay before creating this copy, so the popup shows at
    /// once.
    /// </summary>
    public void Show(object data, float delay)
    {
        OnShow(data);
        Show();
    }

    /// <summary>
    /// Called by PopupManager once the popup is off its list: plays the hide animation, then
    /// destroys the popup.
    /// </summary>
    public void Hide()
    {
        // A popup that destroyed itself can still get the manager's pending hide.
        if (_isHiding || this == null)
        {
            return;
        }
        _isHiding = true;
        Hide(() =>
        {
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// Asks the manager to hide this popup, so its name leaves the manager's list too.
    /// </summary>
    protected void HidePopupSelf()
    {
        if (_popupManager != null)
        {
            _popupManager.HidePopup(this);
        }
        else
        {
            Hide();
        }
    }

    protected virtual void OnShow(object data)
    {
    }
    
    /// <summary> 显示 </summary>
    public void Show(Action OnComplete = null)
    {
        ResetShow();

        ImgBlackBg.DOColor(COLOR_BLACK, effect_time);
        canvasGroup.DOFade(1, effect_time);
        root.DOScale(Vector3.one, effect_time).SetEase(Ease.OutBack).OnComplete(() =>
        {
            if (OnComplete != null)
            {
                OnComplete();
                // Clearing only affects the captured copy, so the callback runs at most once per
                // tween.
                OnComplete = null;
            }
        });

    }

    /// <summary>
    /// Hide animates to scale 0 and alpha 0, then deactivates the backdrop and the GameObject.
    /// </summary>
    public void Hide(Action OnComplete = null)
    {
        ResetHide();

        ImgBlackBg.DOColor(COLOR_TRANSPARENT, effect_time);
        canvasGroup.DOFade(0, effect_time);
        root.DOScale(Vector3.zero, effect_time).SetEase(Ease.InBack).OnComplete(() =>
        {
            ImgBlackBg.gameObject.SetActive(false);
            gameObject.SetActive(false);
            if (OnComplete != null)
            {
                OnComplete();
                OnComplete = null;
            }
        });

    }

    void ResetShow()
    {
        root.localScale = Vector3.zero;
        ImgBlackBg.color = COLOR_TRANSPARENT;
        canvasGroup.alpha = 0f;
        ImgBlackBg.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    void ResetHide()
    {
        root.localScale = Vector3.one;
        ImgBlackBg.color = COLOR_BLACK;
        canvasGroup.alpha = 1f;
    }




}
