// Stand-in for the pooled scroll rect (namespace WMG_ScrollRect) whose element base class,
// PooledScrollRectElement, is the copy in src/: a list of elements made from elementPrefab down
// the ScrollRect's content (or this object). On Start the subclass fills the data through
// InitDataOnline, and each data entry gets an element (made once, kept), set up with its placement
// and the whole list; elements past the data are hidden. AddDataOnline is the subclass's hook for
// appending entries (nothing in the program calls it). Needing that src/ class, this folder is
// compiled with src/ only: src/Assembly-CSharp.csproj includes it and defines ASSEMBLY_CSHARP; in
// the Stubs build the file is empty.
using System.Collections.Generic;
using StandIns;
using UnityEngine;
using UnityEngine.UI;

namespace WMG_ScrollRect
{
    public class PooledScrollRect<TData, TElem> : MonoBehaviour where TElem : PooledScrollRectElement<TData>
    {
        public TElem elementPrefab;

        protected List<TData> allData = new List<TData>();
        private readonly List<TElem> elements = new List<TElem>();

        protected virtual void Start()
        {
            InitDataOnline(allData);
            Refresh();
        }

        // Fills the list when the view starts; the subclass gives the data.
        public virtual void InitDataOnline(List<TData> allData)
        {
        }

        // Appends entries to the list; the subclass gives the data.
        public virtual void AddDataOnline(List<TData> allData)
        {
        }

        private void Refresh()
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            Transform content = scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            RectTransform prefabRect = elementPrefab.transform as RectTransform;
            float height = prefabRect == null ? 0f : prefabRect.rect.height;
            for (int i = 0; i < allData.Count; i++)
            {
                if (elements.Count <= i)
                {
                    elements.Add(Instantiate(elementPrefab, content));
                }
                TElem element = elements[i];
                RectTransform rect = element.transform as RectTransform;
                if (rect != null)
                {
                    ListRows.Place(rect, i * height, height, 0f, 0f);
                }
                element.gameObject.SetActive(true);
                element.Setup(i, allData);
            }
            for (int i = allData.Count; i < elements.Count; i++)
            {
                elements[i].gameObject.SetActive(false);
            }
            RectTransform contentRect = content as RectTransform;
            if (contentRect != null)
            {
                contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, allData.Count * height);
            }
        }
    }
}
