using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// Carousel of the recent players in the history popup. A pressed cell scrolls to the center.
    /// </summary>
    public class HistoryScrollView : FancyScrollView<ContactData, ScrollViewContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;
        [SerializeField] float scrollToDuration = 0.4f;

        void Awake()
        {
            scrollPositionController.OnUpdatePosition(UpdatePosition);
            scrollPositionController.OnItemSelected(HandleItemSelected);
        }

        /// <summary>
        /// Must run before UpdateSelection, which writes to the context set here.
        /// </summary>
        public void UpdateData(List<ContactData> data, ScrollViewContext context)
        {
            context.OnPressedCell = OnPressedCell;
            SetContext(context);
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }

        public void UpdateSelection(int selectedCellIndex)
        {
            scrollPositionController.ScrollTo(selectedCellIndex, scrollToDuration);
            context.SelectedIndex = selectedCellIndex;
            UpdateContents();
        }

        void HandleItemSelected(int selectedItemIndex)
        {
            context.SelectedIndex = selectedItemIndex;
            UpdateContents();
        }

        void OnPressedCell(ScrollViewCell cell)
        {
            UpdateSelection(cell.DataIndex);
        }
    }
}
