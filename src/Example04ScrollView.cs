using System;
using System.Collections.Generic;
using FancyScrollView;
using UnityEngine;

/// <summary>
/// The song wheel: a pressed or scrolled-to cell becomes the selected one, and OnSelected reports
/// it with the cell that shows it.
/// </summary>
public class Example04ScrollView : FancyScrollView<Example04CellDto, Example04ScrollViewContext>
{
    [SerializeField] ScrollPositionController scrollPositionController = default;
    [SerializeField] float scrollToDuration = 0.4f;

    public Action<int, Example04ScrollViewCell> OnSelected;

    private void Awake()
    {
        scrollPositionController.OnUpdatePosition(UpdatePosition);
        scrollPositionController.OnItemSelected(Select);
    }

    /// <summary>
    /// Must run before UpdateSelection, which writes to the context set here.
    /// </summary>
    public void UpdateData(List<Example04CellDto> data, Example04ScrollViewContext context)
    {
        context.OnPressedCell = cell => UpdateSelection(cell.DataIndex);
        SetContext(context);
        cellData = data;
        scrollPositionController.SetDataCount(cellData.Count);
        UpdateContents();
    }

    public void UpdateSelection(int selectedCellIndex)
    {
        scrollPositionController.ScrollTo(selectedCellIndex, scrollToDuration);
        Select(selectedCellIndex);
    }

    private void Select(int index)
    {
        if (index < 0 || index >= cellData.Count)
        {
            return;
        }
        context.SelectedIndex = index;
        UpdateContents();
        if (OnSelected == null)
        {
            return;
        }
        Example04ScrollViewCell shown = null;
        foreach (Example04ScrollViewCell cell in GetComponentsInChildren<Example04ScrollViewCell>())
        {
            if (cell.DataIndex == index)
            {
                shown = cell;
            }
        }
        OnSelected(index, shown);
    }
}
