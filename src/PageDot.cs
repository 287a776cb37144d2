/*
 * Page indicator. PageDot clones a hidden template Dot once per page. On SetActive it passes the
 * current index to every dot, so only the dot holding that index shows the active sprite. SetData
 * must come before SetActive, and calling it again destroys the old dots first.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dot : MonoBehaviour
{
    [SerializeField]
    private Image _image;
    [SerializeField]
    private Sprite _deactive;
    [SerializeField]
    private Sprite _active;

    private int _index;

    public void SetIndex(int index)
    {
        _index = index;
        _image.sprite = _deactive;
    }

    public void UpdateData(int activeIndex)
    {
        // An index that no dot holds, such as -1, leaves every dot inactive.
        _image.sprite = activeIndex == _index ? _active : _deactive;
    }
}

public class PageDot : MonoBehaviour
{
    [SerializeField]
    private Dot _baseDot;

    private int _count;
    private List<Dot> _dots = new List<Dot>();

    public void SetData(int number)
    {
        // The template stays hidden so that it never shows as an extra dot.
        _baseDot.gameObject.SetActive(false);
        ClearAll();

        _count = number;
        for (int i = 0; i < _count; i++)
        {
            var dot = CreateDot();
            dot.SetIndex(i);
            _dots.Add(dot);
        }
    }

    public void SetActive(int index)
    {
        foreach (var dot in _dots)
        {
            dot.UpdateData(index);
        }
    }

    private void ClearAll()
    {
        foreach (var dot in _dots)
        {
            Destroy(dot.gameObject);
        }
        _dots.Clear();
    }

    private Dot CreateDot()
    {
        var dot = Instantiate(_baseDot);
        dot.gameObject.SetActive(true);
        dot.transform.SetParent(transform);
        dot.transform.localScale = Vector3.one;
        dot.transform.localPosition = Vector3.zero;
        return dot;
    }
}
