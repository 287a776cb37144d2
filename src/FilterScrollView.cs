/*
 * Binds filter records to a FancyScrollView and links it to a scroll position controller. Scroll
 * updates move the cells, and a settled selection raises OnSelectFilter. A pressed cell scrolls to
 * its index and becomes highlighted.
 */
using System;
using FancyScrollView;
using UnityEngine;

public class FilterScrollView : FancyScrollView<ConfigFilterRecord, ScrollViewContext>
{
    [SerializeField] ScrollPositionController scrollPositionController = default;

    [SerializeField] float scrollToDuration = 0.4f;

    void Awake()
    {
        scrollPositionController.OnUpdatePosition(UpdatePosition);
        scrollPositionController.OnItemSelected(HandleItemSelected);
    }

    public void UpdateData(System.Collections.Generic.List<ConfigFilterRecord> data, ScrollViewContext context)
    {
        // Cells call back through the context, so this routes cell presses to OnPressedCell.
        context.OnPressedFilterCell = OnPressedCell;
        SetContext(context);
        this.cellData = data;
        scrollPositionController.SetDataCount(this.cellData.Count);
        UpdateContents();
    }

    public void UpdateSelection(int selectedCellIndex)
    {
        Debug.Log("UpdateSelection");
        context.SelectedIndex = selectedCellIndex;
        UpdateContents();
    }

    void HandleItemSelected(int selectedItemIndex)
    {
        Debug.Log("HandleItemSelected");
        context.SelectedIndex = selectedItemIndex;
        UpdateContents();

        if (OnSelectFilter != null)
        {
            OnSelectFilter(selectedItemIndex);
        }
    }

    void OnPressedCell(FilterCell cell)
    {
        // The scroll starts, and the highlight then changes at once rather than waiting for the
        // scroll to finish.
        scrollPositionController.ScrollTo(cell.DataIndex, scrollToDuration);
        UpdateSelection(cell.DataIndex);
    }

    /// <summary>
    /// Starts with an empty handler, so raising it without subscribers does nothing.
    /// </summary>
    public static Action<int> OnSelectFilter = (_) => { };
}
