/*
 * Tints a Graphic with _activeColor while a Toggle is on and _normalColor while it is off. The
 * colour is set once on init and again on every value change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleChangeColor : BaseView
{
    [SerializeField]
    private Color _normalColor;
    [SerializeField]
    private Color _activeColor;
    [SerializeField]
    private Graphic _graphic;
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
        // Reads isOn rather than the event argument, so the init call and the handler share one
        // path.
        _graphic.color = _toggle.isOn ? _activeColor : _normalColor;
    }

    private void OnValidate()
    {
        // Takes the Graphic on this object each time the inspector validates, replacing any
        // assigned one.
        _graphic = GetComponent<Graphic>();
    }
}
