// Stand-in for FancyScrollView (setchi, v1; namespace FancyScrollView): the scroll view base class.
// Cells sit cellInterval apart along a 0..1 line; cellOffset is where the current position
// lies on it. For each cell slot on the line, UpdatePosition gives a cell (made from cellBase
// under cellContainer, then reused) its data entry and its place on the line; slots without data
// are hidden. The cell base class, FancyScrollViewCell, is the copy in
// src/FancyScroll/FancyScrollView.cs, so this folder is compiled with src/ only:
// src/Assembly-CSharp.csproj includes it and defines ASSEMBLY_CSHARP; in the Stubs build the
// file is empty.
using System.Collections.Generic;
using UnityEngine;

namespace FancyScrollView
{
    public class FancyScrollView<TData, TContext> : MonoBehaviour where TContext : class
    {
        [SerializeField, Range(float.Epsilon, 1f)] private float cellInterval = 0.2f;
        [SerializeField, Range(0f, 1f)] private float cellOffset = 0.5f;
        [SerializeField] private bool loop;
        [SerializeField] private GameObject cellBase;
        [SerializeField] private Transform cellContainer;

        private readonly List<FancyScrollViewCell<TData, TContext>> cells = new List<FancyScrollViewCell<TData, TContext>>();
        private float currentPosition;

        protected TContext context;
        protected List<TData> cellData = new List<TData>();

        protected void SetContext(TContext context)
        {
            this.context = context;
            foreach (FancyScrollViewCell<TData, TContext> cell in cells)
            {
                cell.SetContext(context);
            }
        }

        // Gives every shown cell its data again.
        protected void UpdateContents()
        {
            UpdatePosition(currentPosition, true);
        }

        protected void UpdatePosition(float position)
        {
            UpdatePosition(position, false);
        }

        private void UpdatePosition(float position, bool forceUpdateContents)
        {
            currentPosition = position;
            float visibleMinPosition = position - cellOffset / cellInterval;
            float firstCellPosition = (Mathf.Ceil(visibleMinPosition) - visibleMinPosition) * cellInterval;
            int firstIndex = Mathf.CeilToInt(visibleMinPosition);

            int count = 0;
            for (float p = firstCellPosition; p <= 1f; p += cellInterval, count++)
            {
                if (count >= cells.Count)
                {
                    cells.Add(CreateCell());
                }
            }

            count = 0;
            for (float p = firstCellPosition; p <= 1f; p += cellInterval, count++)
            {
                FancyScrollViewCell<TData, TContext> cell = cells[GetLoopIndex(firstIndex + count, cells.Count)];
                UpdateCellForIndex(cell, firstIndex + count, forceUpdateContents);
                if (cell.gameObject.activeSelf)
                {
                    cell.UpdatePosition(p);
                }
            }
            for (; count < cells.Count; count++)
            {
                cells[GetLoopIndex(firstIndex + count, cells.Count)].SetVisible(false);
            }
        }

        private FancyScrollViewCell<TData, TContext> CreateCell()
        {
            GameObject cellObject = Instantiate(cellBase, cellContainer != null ? cellContainer : transform);
            FancyScrollViewCell<TData, TContext> cell = cellObject.GetComponent<FancyScrollViewCell<TData, TContext>>();
            cell.SetContext(context);
            cell.SetVisible(false);
            cell.DataIndex = -1;
            return cell;
        }

        private void UpdateCellForIndex(FancyScrollViewCell<TData, TContext> cell, int dataIndex, bool forceUpdateContents)
        {
            if (loop && cellData.Count > 0)
            {
                dataIndex = GetLoopIndex(dataIndex, cellData.Count);
            }
            else if (dataIndex < 0 || dataIndex > cellData.Count - 1)
            {
                cell.SetVisible(false);
                return;
            }
            if (!forceUpdateContents && cell.DataIndex == dataIndex && cell.isActiveAndEnabled)
            {
                return;
            }
            cell.DataIndex = dataIndex;
            cell.SetVisible(true);
            cell.UpdateContent(cellData[dataIndex]);
        }

        private static int GetLoopIndex(int index, int length)
        {
            int i = index % length;
            return i < 0 ? i + length : i;
        }
    }
}
