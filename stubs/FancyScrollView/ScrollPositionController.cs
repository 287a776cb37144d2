// Stand-in for FancyScrollView's ScrollPositionController (setchi, v1): the scroll position in
// items (0 = first item). ScrollTo moves it to an item over the given time on the game clock and
// reports the item as selected at once; a drag moves it with the pointer (one viewport length =
// scrollSensitivity items) and, on release, it moves to the nearest item. Each move is reported
// to the OnUpdatePosition callback. With an Unrestricted movement type (a looping view) the
// position is not clamped to the items and ScrollTo takes the shortest way round.
// This folder is compiled with src/ only (see FancyScrollView.cs): in the Stubs build the file is
// empty.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FancyScrollView
{
    public class ScrollPositionController : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum ScrollDirection
        {
            Vertical,
            Horizontal
        }

        [SerializeField] private RectTransform viewport;
        [SerializeField] private ScrollDirection directionOfRecognize = ScrollDirection.Vertical;
        [SerializeField] private ScrollRect.MovementType movementType = ScrollRect.MovementType.Elastic;
        [SerializeField] private float scrollSensitivity = 1f;
        [SerializeField] private float snapDuration = 0.3f;
        [SerializeField] private int dataCount;

        private Action<float> onUpdatePosition;
        private Action<int> onItemSelected;

        private float currentScrollPosition;
        private bool dragging;
        private Vector2 pointerStartLocalPosition;
        private float dragStartScrollPosition;

        private bool autoScrolling;
        private float autoScrollStart;
        private float autoScrollEnd;
        private float autoScrollStartTime;
        private float autoScrollDuration;

        public void OnUpdatePosition(Action<float> onUpdatePosition)
        {
            this.onUpdatePosition = onUpdatePosition;
        }

        public void OnItemSelected(Action<int> onItemSelected)
        {
            this.onItemSelected = onItemSelected;
        }

        public void SetDataCount(int dataCount)
        {
            this.dataCount = dataCount;
        }

        public void ScrollTo(int index, float duration)
        {
            float destination = Destination(index);
            if (duration <= 0f)
            {
                autoScrolling = false;
                UpdatePosition(destination);
            }
            else
            {
                autoScrolling = true;
                autoScrollStart = currentScrollPosition;
                autoScrollEnd = destination;
                autoScrollStartTime = Time.time;
                autoScrollDuration = duration;
            }
            if (onItemSelected != null && dataCount > 0)
            {
                onItemSelected(LoopIndex(Mathf.RoundToInt(destination)));
            }
        }

        private void Update()
        {
            if (!autoScrolling)
            {
                return;
            }
            float t = Mathf.Clamp01((Time.time - autoScrollStartTime) / autoScrollDuration);
            // Ease in and out (cubic).
            float eased = t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            UpdatePosition(Mathf.Lerp(autoScrollStart, autoScrollEnd, eased));
            if (t >= 1f)
            {
                autoScrolling = false;
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Viewport, eventData.position, null, out pointerStartLocalPosition);
            dragStartScrollPosition = currentScrollPosition;
            dragging = true;
            autoScrolling = false;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(Viewport, eventData.position, null, out localCursor))
            {
                return;
            }
            Vector2 pointerDelta = localCursor - pointerStartLocalPosition;
            float viewportSize = directionOfRecognize == ScrollDirection.Horizontal ? Viewport.rect.width : Viewport.rect.height;
            float moved = directionOfRecognize == ScrollDirection.Horizontal ? -pointerDelta.x : pointerDelta.y;
            float position = dragStartScrollPosition + (viewportSize > 0f ? moved / viewportSize * scrollSensitivity : 0f);
            if (movementType != ScrollRect.MovementType.Unrestricted)
            {
                position = Mathf.Clamp(position, 0f, Mathf.Max(0, dataCount - 1));
            }
            UpdatePosition(position);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            dragging = false;
            ScrollTo(Mathf.RoundToInt(currentScrollPosition), snapDuration);
        }

        private RectTransform Viewport
        {
            get { return viewport != null ? viewport : (RectTransform)transform; }
        }

        private void UpdatePosition(float position)
        {
            currentScrollPosition = position;
            if (onUpdatePosition != null)
            {
                onUpdatePosition(position);
            }
        }

        // The position of an item: clamped to the items, or (looping) the one closest to now.
        private float Destination(int index)
        {
            if (movementType != ScrollRect.MovementType.Unrestricted || dataCount <= 0)
            {
                return Mathf.Clamp(index, 0, Mathf.Max(0, dataCount - 1));
            }
            float diff = LoopIndex(index) - LoopIndex(Mathf.RoundToInt(currentScrollPosition));
            if (Mathf.Abs(diff) > dataCount * 0.5f)
            {
                diff -= Mathf.Sign(diff) * dataCount;
            }
            return Mathf.RoundToInt(currentScrollPosition) + diff;
        }

        private int LoopIndex(int index)
        {
            if (dataCount <= 0)
            {
                return 0;
            }
            int i = index % dataCount;
            return i < 0 ? i + dataCount : i;
        }
    }
}
