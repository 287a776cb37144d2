/*
 * Binds the generic carousel to saved replay videos: its two hooks store the pressed-cell handler
 * and the selected index on the shared ReplayVideoContext.
 */
using System;

namespace FancyScrollView
{
    /// <summary>
    /// Carousel of the saved replay videos.
    /// </summary>
    public class ReplayVideoScrollView : CarouselScrollView<VideoData, ReplayVideoContext, ReplayVideoCell>
    {
        protected override void SetPressedCellHandler(ReplayVideoContext context, Action<ReplayVideoCell> handler)
        {
            // The context holds one handler, so each call replaces the last one.
            context.OnPressedCell = handler;
        }

        protected override void SetSelectedIndex(ReplayVideoContext context, int index)
        {
            context.SelectedIndex = index;
        }
    }
}
