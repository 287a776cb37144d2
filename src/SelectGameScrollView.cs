/*
 * A FancyScrollView for game entries that ties a ScrollPositionController to the shared context.
 * Awake wires the controller's position updates to cell layout and its item-selected callback to
 * HandleItemSelected. That handler records the index and raises the static OnSelectGame.
 * UpdateData must run before UpdateSelection, because it installs the context that UpdateSelection
 * writes to.
 */
using System.Collections.Generic;
using FancyScrollView;
using UnityEngine;
using System;

public class SelectGameScrollView : FancyScrollView<SelectGameData, ScrollViewContext>
{
    [SerializeField] ScrollPositionController scrollPositionController;
    [SerializeField] float scrollToDuration = 0.4f;
    /// <summary>
    /// Starts as an empty lambda, so raising it with no subscribers does nothing.
    /// </summary>
    public static Action<int> OnSelectGame = (int a) => { };
    void Awake()
    {
        scrollPositionController.OnUpdatePosition(UpdatePosition);
        scrollPositionController.OnItemSelected(HandleItemSelected);
    }
    /// データの更新時はスクロールビューコンテキストを更新して ScrollRect の中身となる Cell の UI を更新します
    public void UpdateData(List<SelectGameData> data, ScrollViewContext context)
    {
        // Cells call this through the context, which routes a click back to UpdateSelection.
        context.OnPressedSelectGameCell = OnPressedCell;
        SetContext(context);
        cellData = data;
        scrollPositionController.SetDataCount(cellData.Count);
        UpdateContents();
    }

    /// 外部からのイベントでスクロールの選択位置を変更する場合に使用します
    public void UpdateSelection(int selectedCellIndex)
    {
        scrollPositionController.ScrollTo(selectedCellIndex, scrollToDuration);
        // The index is recorded at once, while the scroll animates over scrollToDuration seconds.
        context.SelectedIndex = selectedCellIndex;
        UpdateContents();
    }

    void HandleItemSelected(int selectedItemIndex)
    {
        context.SelectedIndex = selectedItemIndex;
        UpdateContents();
        if (OnSelectGame != null)
        {
            OnSelectGame(selectedItemIndex);
        }

        Debug.Log("HandleItemSelected = " + selectedItemIndex);
    }

    void OnPressedCell(SelectGameCell cell)
    {
        UpdateSelection(cell.DataIndex);
    }
}
