using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// Carousel of the online players found by the lobby, one cell per player. A pressed cell
    /// scrolls to the centre and becomes the selected one.
    /// </summary>
    public class ScrollViewManagerListOnline : FancyScrollView<ScrollDataListOnline, ScrollContextListOnline>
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
        public void UpdateData(List<ScrollDataListOnline> data, ScrollContextListOnline context)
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

        void OnPressedCell(ScrollItemListOnline cell)
        {
            UpdateSelection(cell.DataIndex);
        }
    }
}
