using System;

namespace FancyScrollView
{
    /// <summary>
    /// Carousel of the online players found by the lobby, one cell per player.
    /// </summary>
    public class ScrollViewManagerListOnline : CarouselScrollView<ScrollDataListOnline, ScrollContextListOnline, ScrollItemListOnline>
    {
        protected override void SetPressedCellHandler(ScrollContextListOnline context, Action<ScrollItemListOnline> handler)
        {
            context.OnPressedCell = handler;
        }

        protected override void SetSelectedIndex(ScrollContextListOnline context, int index)
        {
            context.SelectedIndex = index;
        }
    }
}
