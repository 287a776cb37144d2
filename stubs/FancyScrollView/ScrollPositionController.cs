// Stand-in for FancyScrollView's ScrollPositionController (setchi, v1): the scroll position in
// items (0 = first item). ScrollTo moves it to an item over the given time on the game clock and
// reports the item as selected at once. Each move is reported to the OnUpdatePosition callback.
// With an Unrestricted movement type (a looping view) the position is not clamped to the items
// and ScrollTo takes the shortest way round.
// This folder is compiled with src/ only (see FancyScrollView.cs): in the Stubs build the file is
// empty.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace FancyScrollView
{
    public class ScrollPositionController : UIBehaviour
    {
        [SerializeField] private ScrollRect.MovementType movementType = ScrollRect.MovementType.Elastic;
        [SerializeField] private int dataCount;

        private Action<float> onUpdatePosition;
        private Action<int> onItemSelected;

        private float currentScrollPosition;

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
