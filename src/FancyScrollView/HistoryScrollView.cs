using System;

namespace FancyScrollView
{
    /// <summary>
    /// Carousel of the recent players in the history popup.
    /// </summary>
    public class HistoryScrollView : CarouselScrollView<ContactData, ScrollViewContext, ScrollViewCell>
    {
        protected override void SetPressedCellHandler(ScrollViewContext context, Action<ScrollViewCell> handler)
        {
            context.OnPressedCell = handler;
        }

        protected override void SetSelectedIndex(ScrollViewContext context, int index)
        {
            context.SelectedIndex = index;
        }
    }
}
