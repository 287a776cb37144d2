/*
 * Popup name keys that PopupManager uses to register and look up popups.
 */
namespace Zalvevik.Common.Popup
{
    public class BasePopupName
    {
        public const string CONFIRM_POPUP = "ConfirmPopup";
        public const string MESSAGE_POPUP = "MessagePopup";
    }
}
