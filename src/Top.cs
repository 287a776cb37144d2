/*
 * Slide-in history panel reached through a static Instance set in Awake. IsShow guards ShowHistory
 * and HideHistory, so repeated calls do nothing. Showing tweens the panel to its show position and
 * enables the history object and close button. Hiding disables the close button at once, but turns
 * off the history object only after the 0.3 s slide finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Top : BaseView
{
    public bool IsShow { get; private set; }

    public static Top Instance;

    [SerializeField] private Vector2 _hidePosition;

    [SerializeField] private Vector2 _showPosition;

    [SerializeField] private GameObject _historyObject;

    [SerializeField] private Button _closeButton;
    
    /// <summary>
    /// The as-cast gives null when the transform is not a RectTransform.
    /// </summary>
    private RectTransform rectTransform => transform as RectTransform;

    private void Awake()
    {
        Instance = this;
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Set to true first so that HideHistory's guard passes and the panel starts hidden.
        IsShow = true;
        HideHistory();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _closeButton.onClick.AddListener(OnClickCloseButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _closeButton.onClick.RemoveListener(OnClickCloseButtonHandler);
    }

    private void OnClickCloseButtonHandler()
    {
        HideHistory();
    }

    public void ShowHistory()
    {
        if (!IsShow)
        {
            IsShow = true;
            rectTransform.DOAnchorPos(_showPosition, 0.3f);
            _historyObject.SetActive(true);
            _closeButton.gameObject.SetActive(true);
        }
    }

    public void HideHistory()
    {
        if (IsShow)
        {
            IsShow = false;
            _closeButton.gameObject.SetActive(false);
            // The history object stays active during the slide out so it remains visible while it
            // moves.
            rectTransform.DOAnchorPos(_hidePosition, 0.3f).OnComplete(() =>
            {
                _historyObject.SetActive(false);
            });
        }
    }
}
