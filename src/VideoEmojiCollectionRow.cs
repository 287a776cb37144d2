using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;


public class VideoEmojiCollectionRow : EnhancedScrollerCellView
{
    public VideoEmojiItem[] cellViews;

    /// <summary>
    /// Fills one row from data starting at startingIndex. For example, with 3 cells, 7 items and
    /// startingIndex 6, cell 0 gets item 6 and cells 1 and 2 are blanked.
    /// </summary>
    public void SetData(List<Emoji> data, int startingIndex)
    {
        for (var i = 0; i < cellViews.Length; i++)
        {
            var dataIndex = startingIndex + i;
            var blank = dataIndex >= data.Count;
            // if the cell's data index is not past the end of the data source, set the cell data
            cellViews[i].SetData(blank ? null : data[dataIndex]);
        }
    }
}
