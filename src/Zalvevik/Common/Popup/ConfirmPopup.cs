/*
 * A yes/no popup. A caller packs a title, content and a bool callback into a Hashtable with
 * BuildData and passes it as the show data. OnShow then copies these values into the UI. Clicking
 * either button reports true or false to the callback and then hides the popup. Button listeners
 * are attached and detached through the base class's add and remove event hooks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevik.Common.Popup
{
    public class ConfirmPopup : BasePopup
    {
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Text _content;
        [SerializeField]
        private Button _okeButton;
        [SerializeField]
        private Button _noButton;

        /// <summary>
        /// Hashtable keys shared by BuildData and OnShow; both must use the same strings.
        /// </summary>
        private static string TITLE = "Title";
        private static string CONTENT = "Content";
        private static string HANDLER = "Handler";

        private System.Action<bool> _handler;

        public override string PopupName => BasePopupName.CONFIRM_POPUP;

        /// <summary>
        /// Build data show popup confirm
        /// </summary>
        /// <param name="title">title of popup</param>
        /// <param name="content">content of popup</param>
        /// <param name="handler">success if true, cancel if false</param>
        public static System.Collections.Hashtable BuildData(string title, string content, System.Action<bool> handler)
        {
            System.Collections.Hashtable data = new System.Collections.Hashtable();
            data.Add(TITLE, title);
            data.Add(CONTENT, content);
            data.Add(HANDLER, handler);

            return data;
        }

        protected override void OnAddEvent()
        {
            base.OnAddEvent();
            _okeButton.onClick.AddListener(OnClickOkeButtonHandler);
            _noButton.onClick.AddListener(OnClickNoButtonHandler);
        }

        protected override void OnRemoveEvent()
        {
            base.OnRemoveEvent();
            _okeButton.onClick.RemoveListener(OnClickOkeButtonHandler);
            _noButton.onClick.RemoveListener(OnClickNoButtonHandler);
        }

        protected override void OnShow(object data)
        {
            base.OnShow(data);
            // Any other data type leaves the previous title, content and handler in place.
            if (data is System.Collections.Hashtable content)
            {
                _title.text = (string)content[TITLE];
                _content.text = (string)content[CONTENT];
                // The as cast gives null for a missing or mistyped handler, so clicks then only
                // hide the popup.
                _handler = content[HANDLER] as System.Action<bool>;
            }
        }

        protected virtual void OnClickNoButtonHandler()
        {
            _handler?.Invoke(false);
            HidePopupSelf();
        }

        protected virtual void OnClickOkeButtonHandler()
        {
            _handler?.Invoke(true);
            HidePopupSelf();
        }
    }
}
