using System;
using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    /// <summary>
    /// A carousel of cells, one per data item: the selected item scrolls to the centre, and a
    /// pressed cell scrolls itself there and becomes the selected one. Each view says how its
    /// context takes the pressed-cell callback and the selected index.
    /// </summary>
    public abstract class CarouselScrollView<TData, TContext, TCell> : FancyScrollView<TData, TContext>
        where TContext : class
        where TCell : FancyScrollViewCell<TData, TContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;
        [SerializeField] float scrollToDuration = 0.4f;

        protected abstract void SetPressedCellHandler(TContext context, Action<TCell> handler);

        protected abstract void SetSelectedIndex(TContext context, int index);

        void Awake()
        {
            scrollPositionController.OnUpdatePosition(UpdatePosition);
            scrollPositionController.OnItemSelected(HandleItemSelected);
        }

        /// <summary>
        /// Must run before UpdateSelection, which writes to the context set here.
        /// </summary>
        public void UpdateData(List<TData> data, TContext context)
        {
            SetPressedCellHandler(context, cell => UpdateSelection(cell.DataIndex));
            SetContext(context);
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }

        public void UpdateSelection(int selectedCellIndex)
        {
            scrollPositionController.ScrollTo(selectedCellIndex, scrollToDuration);
            SetSelectedIndex(context, selectedCellIndex);
            UpdateContents();
        }

        void HandleItemSelected(int selectedItemIndex)
        {
            SetSelectedIndex(context, selectedItemIndex);
            UpdateContents();
        }
    }
}
