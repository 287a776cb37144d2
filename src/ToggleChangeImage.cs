/*
 * Swaps an Image's sprite between _activeSprite and _normalSprite to follow a Toggle's isOn. The
 * sprite is set on init and on every value change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleChangeImage : BaseView
{
    [SerializeField]
    private Sprite _normalSprite;
    [SerializeField]
    private Sprite _activeSprite;
    [SerializeField]
    private Image _image;
    [SerializeField]
    private Toggle _toggle;

    protected override void OnInit()
    {
        base.OnInit();
        UpdateData();
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _toggle.onValueChanged.AddListener(OnChangedValueHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _toggle.onValueChanged.RemoveListener(OnChangedValueHandler);
    }

    private void OnChangedValueHandler(bool value)
    {
        UpdateData();
    }

    private void UpdateData()
    {
        // Reads isOn directly, so the init call and the change handler give the same result.
        _image.sprite = _toggle.isOn ? _activeSprite : _normalSprite;
    }

    private void OnValidate()
    {
        // Takes the Image on this object each time the inspector validates.
        _image = GetComponent<Image>();
    }
}
