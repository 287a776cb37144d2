/*
 * An information popup with one button. BuildData packs a title, content and an optional callback
 * into a Hashtable, and OnShow fills the text fields from it. Clicking OK hides the popup and then
 * runs the callback once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalvevik.Common.Popup
{
    public class MessagePopup : BasePopup
    {
        [SerializeField]
        private Text _title;
        [SerializeField]
        private Text _content;
        [SerializeField]
        private Button _okeButton;

        private static string TITLE = "Title";
        private static string CONTENT = "Content";
        private static string HANDLER = "Handler";

        private System.Action _handler;

        public override string PopupName => BasePopupName.MESSAGE_POPUP;

        /// <summary>
        /// Build data show popup message
        /// </summary>
        /// <param name="title">title of popup</param>
        /// <param name="content">content of popup</param>
        /// <param name="handler">invoked when the ok button is clicked</param>
        public static System.Collections.Hashtable BuildData(string title, string content, System.Action handler = null)
        {
            System.Collections.Hashtable data = new System.Collections.Hashtable();
            data.Add(TITLE, title);
            data.Add(CONTENT, content);
            // A null handler is stored too, so the key always exists.
            data.Add(HANDLER, handler);

            return data;
        }

        protected override void OnAddEvent()
        {
            base.OnAddEvent();
            _okeButton.onClick.AddListener(OnClickOkeButtonHandler);
        }

        protected override void OnRemoveEvent()
        {
            base.OnRemoveEvent();
            _okeButton.onClick.RemoveListener(OnClickOkeButtonHandler);
        }

        protected override void OnShow(object data)
        {
            base.OnShow(data);
            if (data is System.Collections.Hashtable content)
            {
                _title.text = (string)content[TITLE];
                _content.text = (string)content[CONTENT];
                // Unlike ConfirmPopup's as cast, this direct cast throws if the stored value is
                // anything other than an Action; a null value passes through.
                _handler = (System.Action)content[HANDLER];
            }
        }

        private void OnClickOkeButtonHandler()
        {
            HidePopupSelf();
            _handler?.Invoke();
            // The handler is cleared after its call, so a further click runs nothing until OnShow
            // stores a new one.
            _handler = null;
        }
    }
}
