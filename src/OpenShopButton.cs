/*
 * Opens the popup named "Shop" through PopupManager when its button is clicked, listening only
 * between OnAddEvent and OnRemoveEvent.
 */
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;

public class OpenShopButton : BaseView
{
    [SerializeField]
    private Button _button;

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _button.onClick.AddListener(OnClickOpenShopHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _button.onClick.RemoveListener(OnClickOpenShopHandler);
    }

    private void OnClickOpenShopHandler()
    {
        PopupManager.Instance.ShowPopup("Shop");
    }

    private void OnValidate()
    {
        // Replaces the serialized button with the Button on this object each time the inspector
        // validates.
        _button = GetComponent<Button>();
    }
}
