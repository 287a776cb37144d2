/*
 * One step of a tutorial chain. Clicking this button forwards a click to another button, shows the
 * next step object if one is set, and hides itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StepButton : BaseView
{
    [SerializeField]
    private Button _targetButton;
    [SerializeField]
    private Button _button;
    [SerializeField]
    private GameObject _nextStep;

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

    private void OnClickButtonHandler()
    {
        // A new PointerEventData defaults to the left button, which Button.OnPointerClick needs
        // before it invokes the target's onClick.
        _targetButton.OnPointerClick(new PointerEventData(EventSystem.current));
        if(_nextStep != null)
        {
            _nextStep.gameObject.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

    private void OnValidate()
    {
        // Fills _button from this object only when it is unset.
        if (_button == null)
        {
            _button = GetComponent<Button>();
        }
    }
}
