// Stand-in for EnhancedScroller (namespace EnhancedUI.EnhancedScroller), with the members this
// project added to its copy (ClearAll, ClearActive, public _container, act, isFirstUpdate). The
// scroller sits on a ScrollRect: ReloadData asks the delegate for the count and each cell's size,
// sizes the container (no layout group runs here, so the scroller places the cells itself), and
// makes cell views for the cells that overlap the viewport plus one screen of look-ahead; the
// other cells are recycled (deactivated and kept for GetCellView). Scrolling the ScrollRect
// updates the shown cells and raises scrollerScrolled.
using System;
using System.Collections.Generic;
using StandIns;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);

    [RequireComponent(typeof(ScrollRect))]
    public class EnhancedScroller : MonoBehaviour
    {
        public enum ScrollDirectionEnum
        {
            Vertical,
            Horizontal
        }

        public enum TweenType
        {
            immediate
        }

        public ScrollDirectionEnum scrollDirection;
        public float spacing;
        public RectOffset padding = new RectOffset();

        public ScrollerScrolledDelegate scrollerScrolled;

        // The object that holds the cell views: the ScrollRect's content.
        public RectTransform _container;

        // Added by the project: a fresh reload (isFirstUpdate) is run again through act on the
        // scroller's next Update, once the panel's rects have their sizes.
        public Action act;
        public bool isFirstUpdate;

        private ScrollRect _scrollRect;
        private IEnhancedScrollerDelegate _delegate;
        private bool _reloadData;
        private readonly List<float> _cellSizes = new List<float>();
        private readonly List<float> _cellOffsets = new List<float>();
        private readonly Dictionary<int, EnhancedScrollerCellView> _activeCells = new Dictionary<int, EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> _recycledCells = new List<EnhancedScrollerCellView>();
        private readonly Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> _prefabOf = new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();

        // Setting the delegate reloads the data on the next Update, as the real scroller does.
        public IEnhancedScrollerDelegate Delegate
        {
            get { return _delegate; }
            set
            {
                _delegate = value;
                _reloadData = true;
            }
        }

        public ScrollRect ScrollRect
        {
            get
            {
                SetUp();
                return _scrollRect;
            }
        }

        public GameObject Container
        {
            get
            {
                SetUp();
                return _container.gameObject;
            }
        }

        private void Awake()
        {
            SetUp();
        }

        private void Update()
        {
            if (_reloadData)
            {
                ReloadData();
            }
            if (isFirstUpdate)
            {
                if (act != null)
                {
                    act();
                }
                isFirstUpdate = false;
            }
        }

        // Takes the ScrollRect's content as the container (a new "Container" when it has none),
        // anchored to the start of the scroll direction, with a layout group holding the padding
        // and spacing.
        private void SetUp()
        {
            if (_scrollRect != null && _container != null)
            {
                return;
            }
            _scrollRect = GetComponent<ScrollRect>();
            RectTransform holder = _scrollRect.viewport != null ? _scrollRect.viewport : (RectTransform)_scrollRect.transform;
            _container = _scrollRect.content;
            if (_container == null)
            {
                var go = new GameObject("Container", typeof(RectTransform));
                go.transform.SetParent(holder, false);
                _container = (RectTransform)go.transform;
            }
            bool vertical = scrollDirection == ScrollDirectionEnum.Vertical;
            _container.anchorMin = vertical ? new Vector2(0f, 1f) : new Vector2(0f, 0f);
            _container.anchorMax = vertical ? new Vector2(1f, 1f) : new Vector2(0f, 1f);
            _container.pivot = vertical ? new Vector2(0.5f, 1f) : new Vector2(0f, 0.5f);
            _container.sizeDelta = Vector2.zero;
            _container.anchoredPosition = Vector2.zero;
            _container.localScale = Vector3.one;

            HorizontalOrVerticalLayoutGroup layout = _container.GetComponent<HorizontalOrVerticalLayoutGroup>();
            if (layout == null)
            {
                layout = vertical ? (HorizontalOrVerticalLayoutGroup)_container.gameObject.AddComponent<VerticalLayoutGroup>() : _container.gameObject.AddComponent<HorizontalLayoutGroup>();
            }
            layout.padding = padding;
            layout.spacing = spacing;

            _scrollRect.content = _container;
            _scrollRect.vertical = vertical;
            _scrollRect.horizontal = !vertical;
            _scrollRect.onValueChanged.AddListener(OnScrollRectValueChanged);
        }

        // ---- data ----

        // scrollPositionFactor: 0 shows the start of the list, 1 its end.
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            SetUp();
            _reloadData = false;
            RecycleAllCells();

            _cellSizes.Clear();
            _cellOffsets.Clear();
            int count = _delegate == null ? 0 : _delegate.GetNumberOfCells(this);
            float position = PaddingStart;
            for (int i = 0; i < count; i++)
            {
                float size = _delegate.GetCellViewSize(this, i);
                _cellOffsets.Add(position);
                _cellSizes.Add(size);
                position += size;
                if (i < count - 1)
                {
                    position += spacing;
                }
            }
            float contentSize = position + PaddingEnd;
            _container.SetSizeWithCurrentAnchors(IsVertical ? RectTransform.Axis.Vertical : RectTransform.Axis.Horizontal, contentSize);

            SetScrollPosition(Mathf.Clamp01(scrollPositionFactor) * ScrollSize);
            RefreshActive();
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true, TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            SetUp();
            if (_cellOffsets.Count > 0)
            {
                int index = Mathf.Clamp(dataIndex, 0, _cellOffsets.Count - 1);
                float target = _cellOffsets[index] - scrollerOffset * ViewSize + cellOffset * _cellSizes[index];
                if (useSpacing)
                {
                    target -= spacing;
                }
                SetScrollPosition(Mathf.Clamp(target, 0f, ScrollSize));
                RefreshActive();
            }
            if (jumpComplete != null)
            {
                jumpComplete();
            }
        }

        // ---- cell views ----

        // A recycled cell view made from the same prefab, or a new copy of the prefab in the
        // container. The cell is active when returned, so its Awake has run before the delegate
        // fills it.
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            SetUp();
            for (int i = 0; i < _recycledCells.Count; i++)
            {
                EnhancedScrollerCellView recycled = _recycledCells[i];
                if (recycled != null && _prefabOf.TryGetValue(recycled, out EnhancedScrollerCellView source) && source == cellPrefab)
                {
                    _recycledCells.RemoveAt(i);
                    recycled.gameObject.SetActive(true);
                    return recycled;
                }
            }
            EnhancedScrollerCellView cell = Instantiate(cellPrefab, _container);
            _prefabOf[cell] = cellPrefab;
            cell.gameObject.SetActive(true);
            return cell;
        }

        // Destroys the shown cell views.
        public void ClearActive()
        {
            foreach (EnhancedScrollerCellView cell in _activeCells.Values)
            {
                DestroyCell(cell);
            }
            _activeCells.Clear();
        }

        // Destroys every cell view, shown and recycled.
        public void ClearAll()
        {
            ClearActive();
            foreach (EnhancedScrollerCellView cell in _recycledCells)
            {
                DestroyCell(cell);
            }
            _recycledCells.Clear();
        }

        private void DestroyCell(EnhancedScrollerCellView cell)
        {
            _prefabOf.Remove(cell);
            if (cell != null)
            {
                DestroyImmediate(cell.gameObject);
            }
        }

        private void RecycleCell(EnhancedScrollerCellView cell)
        {
            if (cell == null)
            {
                _prefabOf.Remove(cell);
                return;
            }
            cell.gameObject.SetActive(false);
            _recycledCells.Add(cell);
        }

        private void RecycleAllCells()
        {
            foreach (EnhancedScrollerCellView cell in _activeCells.Values)
            {
                RecycleCell(cell);
            }
            _activeCells.Clear();
        }

        // Shows the cells that overlap the viewport plus one screen after it, and recycles the rest.
        private void RefreshActive()
        {
            float start = GetScrollPosition();
            float end = start + 2f * ViewSize;
            var wanted = new List<int>();
            for (int i = 0; i < _cellOffsets.Count; i++)
            {
                if (_cellOffsets[i] <= end && _cellOffsets[i] + _cellSizes[i] >= start)
                {
                    wanted.Add(i);
                }
            }
            foreach (int index in new List<int>(_activeCells.Keys))
            {
                if (!wanted.Contains(index) || _activeCells[index] == null)
                {
                    RecycleCell(_activeCells[index]);
                    _activeCells.Remove(index);
                }
            }
            foreach (int index in wanted)
            {
                if (_activeCells.ContainsKey(index) || _delegate == null)
                {
                    continue;
                }
                EnhancedScrollerCellView cell = _delegate.GetCellView(this, index, index);
                if (cell == null)
                {
                    continue;
                }
                cell.dataIndex = index;
                if (cell.transform.parent != _container)
                {
                    cell.transform.SetParent(_container, false);
                }
                if (!cell.gameObject.activeSelf)
                {
                    cell.gameObject.SetActive(true);
                }
                _activeCells[index] = cell;
            }
            int sibling = 0;
            foreach (int index in wanted)
            {
                if (_activeCells.TryGetValue(index, out EnhancedScrollerCellView cell))
                {
                    PlaceCell(cell, index);
                    cell.transform.SetSiblingIndex(sibling++);
                }
            }
        }

        // Puts the cell at its offset along the scroll direction, stretched across the container
        // less the padding.
        private void PlaceCell(EnhancedScrollerCellView cell, int index)
        {
            float offset = _cellOffsets[index];
            float size = _cellSizes[index];
            RectTransform rect = cell.transform as RectTransform;
            if (rect == null)
            {
                cell.transform.localPosition = IsVertical ? new Vector3(0f, -offset, 0f) : new Vector3(offset, 0f, 0f);
                return;
            }
            if (IsVertical)
            {
                ListRows.Place(rect, offset, size, padding.left, padding.right);
            }
            else
            {
                rect.anchorMin = new Vector2(0f, 0f);
                rect.anchorMax = new Vector2(0f, 1f);
                rect.pivot = new Vector2(0f, 0.5f);
                rect.sizeDelta = new Vector2(size, -(padding.top + padding.bottom));
                rect.anchoredPosition = new Vector2(offset, (padding.bottom - padding.top) * 0.5f);
            }
        }

        // ---- scroll position: how far the container's start edge has moved past the view's ----

        private bool IsVertical
        {
            get { return scrollDirection == ScrollDirectionEnum.Vertical; }
        }

        private float PaddingStart
        {
            get { return IsVertical ? padding.top : padding.left; }
        }

        private float PaddingEnd
        {
            get { return IsVertical ? padding.bottom : padding.right; }
        }

        private float ViewSize
        {
            get
            {
                RectTransform view = _scrollRect.viewport != null ? _scrollRect.viewport : (RectTransform)_scrollRect.transform;
                return IsVertical ? view.rect.height : view.rect.width;
            }
        }

        private float ContentSize
        {
            get { return IsVertical ? _container.rect.height : _container.rect.width; }
        }

        private float ScrollSize
        {
            get { return Mathf.Max(0f, ContentSize - ViewSize); }
        }

        // Negative when the list is pulled past its start.
        private float GetScrollPosition()
        {
            Vector2 anchored = _container.anchoredPosition;
            if (IsVertical)
            {
                return anchored.y + (1f - _container.pivot.y) * ContentSize;
            }
            return _container.pivot.x * ContentSize - anchored.x;
        }

        private void SetScrollPosition(float scrollPosition)
        {
            Vector2 anchored = _container.anchoredPosition;
            if (IsVertical)
            {
                anchored.y = scrollPosition - (1f - _container.pivot.y) * ContentSize;
            }
            else
            {
                anchored.x = _container.pivot.x * ContentSize - scrollPosition;
            }
            _container.anchoredPosition = anchored;
        }

        private void OnScrollRectValueChanged(Vector2 val)
        {
            if (_container == null)
            {
                return;
            }
            RefreshActive();
            if (scrollerScrolled != null)
            {
                scrollerScrolled(this, val, GetScrollPosition());
            }
        }
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        // The index of the data this cell view shows; set by the scroller.
        public int dataIndex;

        // Called by the program when a shown cell should re-read its data; the base has nothing
        // to refresh.
        public virtual void RefreshCellView()
        {
        }
    }

    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);

        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);

        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }
}
