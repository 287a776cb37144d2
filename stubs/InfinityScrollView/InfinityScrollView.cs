// Stand-in for OneP's Infinity Scroll View (namespace OneP.InfinityScrollView): Setup(count) sets
// how many items the list holds, InternalReload gives each index an item made from the prefab
// (made once, kept for later reloads) stacked down the ScrollRect's content (or this object when
// it has no ScrollRect), and calls the item's Reload with its index. Items past the count are
// hidden.
using System.Collections.Generic;
using StandIns;
using UnityEngine;
using UnityEngine.UI;

namespace OneP.InfinityScrollView
{
    public class InfinityScrollView : MonoBehaviour
    {
        public GameObject prefab;

        private int _dataCount;
        private readonly List<InfinityBaseItem> _items = new List<InfinityBaseItem>();

        public void Setup(int dataCount)
        {
            _dataCount = Mathf.Max(0, dataCount);
            for (int i = _dataCount; i < _items.Count; i++)
            {
                if (_items[i] != null)
                {
                    _items[i].gameObject.SetActive(false);
                }
            }
            float height = ItemHeight();
            RectTransform content = Content as RectTransform;
            if (content != null)
            {
                content.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _dataCount * height);
            }
        }

        public void InternalReload()
        {
            float height = ItemHeight();
            for (int i = 0; i < _dataCount; i++)
            {
                InfinityBaseItem item = ItemAt(i);
                RectTransform rect = item.transform as RectTransform;
                if (rect != null)
                {
                    ListRows.Place(rect, i * height, height, 0f, 0f);
                }
                else
                {
                    item.transform.localPosition = new Vector3(0f, -i * height, 0f);
                }
                item.gameObject.SetActive(true);
                item.Reload(this, i);
            }
        }

        private Transform Content
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            }
        }

        private float ItemHeight()
        {
            RectTransform rect = prefab == null ? null : prefab.transform as RectTransform;
            return rect == null ? 0f : rect.rect.height;
        }

        private InfinityBaseItem ItemAt(int index)
        {
            while (_items.Count <= index)
            {
                GameObject copy = Instantiate(prefab, Content);
                _items.Add(copy.GetComponent<InfinityBaseItem>());
            }
            if (_items[index] == null)
            {
                _items[index] = Instantiate(prefab, Content).GetComponent<InfinityBaseItem>();
            }
            return _items[index];
        }
    }

    public class InfinityBaseItem : MonoBehaviour
    {
        // The index of the list entry this item shows.
        public int Index { get; private set; }

        public virtual void Reload(InfinityScrollView infinity, int _index)
        {
            Index = _index;
        }
    }
}
