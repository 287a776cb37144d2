/*
 * Switches the FaceCore singleton off while any popup is active and back on when none is, by
 * listening to PopupManager's update event between the view's add and remove event hooks.
 */
using Zalvevik.Common.Popup;

public class HandlePopupEvent : BaseView
{
    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        PopupManager.Instance.UpdatePopupHandler += PopupManager_UpdatePopupHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        PopupManager.Instance.UpdatePopupHandler -= PopupManager_UpdatePopupHandler;
    }

    private void PopupManager_UpdatePopupHandler()
    {
        if (SingletonComponent<FaceCore>.Instance == null) return;

        if (PopupManager.Instance.HasActivePopup)
        {
            SingletonComponent<FaceCore>.Instance.TurnOffFaceCore();
        }
        else
        {
            // Leaves FaceCore off when the last popup closes in these two scenes.
            if (SceneLoader.CurrentScene == "Discover" || SceneLoader.CurrentScene == "Notification") return;
            
            SingletonComponent<FaceCore>.Instance.TurnOnFaceCore(0f);
        }
    }
}
