/*
 * On/off switch. Each click flips the stored value, and SetData sets it directly. Both go through
 * OnSetValue, which slides the dot, swaps the on and off objects, recolours the labels and raises
 * SwitchButtonHandler, so the event fires for SetData calls as well as clicks.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SwitchButton : BaseView
{
    [SerializeField]
    private RectTransform _dot;
    [SerializeField]
    private Button _button;
    [SerializeField]
    private GameObject _onObject;
    [SerializeField]
    private GameObject _offObject;
    [SerializeField]
    private Text onTxt;
    [SerializeField]
    private Text offTxt;
    private bool _value;

    [SerializeField]
    private Color32 ColorOn = Color.white;
    [SerializeField]
    private Color32 ColorOff = new Color32(188, 188, 188, 255);

    public event Action<bool> SwitchButtonHandler;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _button.onClick.AddListener(OnClickButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _button.onClick.RemoveListener(OnClickButtonHandler);
    }

    public void SetData(bool value)
    {
        _value = value;
        OnSetValue(_value);
    }

    private void OnClickButtonHandler()
    {
        _value = !_value;
        OnSetValue(_value);
    }

    protected virtual void OnSetValue(bool value)
    {
        SetTextColor(value);
        // The dot moves to x +30 when on and -30 when off, over 0.2.
        _dot.DOAnchorPosX(_value ? 30 : -30, 0.2f);
        _onObject.SetActive(value);
        _offObject.SetActive(!value);

        SwitchButtonHandler?.Invoke(value);
    }

    private void SetTextColor(bool value)
    {
        // The labels are optional, and colours change only when both are assigned. When off, onTxt
        // takes ColorOn and offTxt ColorOff; when on, the reverse.
        if (onTxt != null && offTxt != null) 
        {
            if (!value)
            {
                onTxt.color = ColorOn;
                offTxt.color = ColorOff;
            }
            else
            {
                onTxt.color = ColorOff;
                offTxt.color = ColorOn;
            }
        }
    }

    private void OnValidate()
    {
        // Overwrites _button with the Button on this object each time the inspector validates.
        _button = GetComponent<Button>();
    }
}
