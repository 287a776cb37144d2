using EnhancedUI.EnhancedScroller;

/// <summary>
/// A scroller row that is filled from a BaseDataCollectionRow.
/// </summary>
public abstract class BaseCollectionRow : EnhancedScrollerCellView
{
    public abstract void SetData(BaseDataCollectionRow data);
}
