/*
 * Shows the friend-request history in a FancyScrollView, copying FriendManager.listDataHistory
 * into the cell list and building a new ScrollViewContext each time the popup is shown or set up.
 * The starting selection comes from a Hashtable made by Build and passed as the show data. The
 * previous and next buttons move the selection by one within the list bounds, and each change of
 * selected index updates the info label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zalvevik.Common.Popup;

namespace FancyScrollView
{
    public class HistoryFriendRequestPopup : BasePopup
    {
        [SerializeField] HistoryScrollView scrollView = default;
        [SerializeField] Button prevCellButton = default;
        [SerializeField] Button nextCellButton = default;
        [SerializeField] Text selectedItemInfo = default;
        List<ContactData> cellData = new List<ContactData>();
        ScrollViewContext context;
        public Button closeBtn;
        private const string INDEX_KEY = "IndexKey";
        private const string DATAS = "Datas";
        private int _index;

        /// <summary>
        /// Packs the starting index under INDEX_KEY; OnShow casts that entry straight to int, so
        /// show data must be a Hashtable holding an int under this key.
        /// </summary>
        public static Hashtable Build(int index = 0)
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add(INDEX_KEY, index);
            return hashtable;
        }

        public override string PopupName {
            get{
                return "HistoryFriendRequest";
            }
        }

        protected override void OnShow(object data)
        {
            base.OnShow(data);
            // With null data, _index keeps its last value, so the popup reopens at the previous
            // selection, or at zero on the first show.
            if(data != null)
            {
                Hashtable dataObj = data as Hashtable;
                _index = (int)dataObj[INDEX_KEY];
            }
            cellData.Clear();
            cellData.AddRange(FriendManager.Instance.listDataHistory);
            context = new ScrollViewContext();
            context.OnSelectedIndexChanged = HandleSelectedIndexChanged;
            context.SelectedIndex = _index;
            scrollView.UpdateData(cellData, context);
            scrollView.UpdateSelection(context.SelectedIndex);
        }

        protected override void OnAddEvent()
        {
            base.OnAddEvent();
            prevCellButton.onClick.AddListener(HandlePrevButton);
            nextCellButton.onClick.AddListener(HandleNextButton);
        }

        protected override void OnRemoveEvent()
        {
            base.OnRemoveEvent();
            prevCellButton.onClick.RemoveListener(HandlePrevButton);
            nextCellButton.onClick.RemoveListener(HandleNextButton);
        }

        void HandlePrevButton()
        {
            SelectCell(context.SelectedIndex - 1);
        }
        void HandleNextButton()
        {
            SelectCell(context.SelectedIndex + 1);
        }
        void SelectCell(int index)
        {
            // Out-of-range requests are dropped, so previous at the first cell and next at the
            // last do nothing; with 5 entries, next from index 4 asks for 5 and returns.
            if (index < 0 || index >= cellData.Count) return;
            scrollView.UpdateSelection(index);
        }
        void HandleSelectedIndexChanged(int index)
        {
            selectedItemInfo.text = $"Selected item info: index {index}";
        }
        /// <summary>
        /// Performs the same reload as OnShow but takes the index directly, for callers that
        /// already hold the popup; it leaves _index unchanged.
        /// </summary>
        public void Setup(int indexSelect = 0)
        {
            cellData.Clear();
            cellData.AddRange(FriendManager.Instance.listDataHistory);
            context = new ScrollViewContext();
            context.OnSelectedIndexChanged = HandleSelectedIndexChanged;
            context.SelectedIndex = indexSelect;
            scrollView.UpdateData(cellData, context);
            scrollView.UpdateSelection(context.SelectedIndex);
        }
    }
}
