// The stand-ins' shared list row placement (EnhancedScroller, InfinityScrollView, PooledScrollRect):
// a row of a top-down list is stretched across its container, less the side padding, its top edge
// the given distance below the container's top.
using UnityEngine;

namespace StandIns
{
    public static class ListRows
    {
        public static void Place(RectTransform rect, float top, float height, float paddingLeft, float paddingRight)
        {
            rect.anchorMin = new Vector2(0f, 1f);
            rect.anchorMax = new Vector2(1f, 1f);
            rect.pivot = new Vector2(0.5f, 1f);
            rect.sizeDelta = new Vector2(-(paddingLeft + paddingRight), height);
            rect.anchoredPosition = new Vector2((paddingLeft - paddingRight) * 0.5f, -top);
        }
    }
}
