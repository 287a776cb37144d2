/*
 * Carousel that shows one of _pages at a time. The new page slides in from 1200 local units to the
 * side while the old one slides out, with optional wraparound. Swipes call Next and Prev, an
 * optional PageDot mirrors the index, and SlideChangeHandler reports each new index. Init hides
 * all pages and shows page 0 with no outgoing page.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class SlideBox : BaseView
{
    [SerializeField]
    private Transform[] _pages;
    [SerializeField]
    private SwipeDirection _swipeDirection;
    [SerializeField]
    private PageDot _pageDot;
    [SerializeField]
    private bool _loop;

    private int _currentPageIndex;
    private Transform _current;

    public event Action<int> SlideChangeHandler;

    public int CurrentPageIndex => _currentPageIndex;
    public bool IsLastIndex => _currentPageIndex == _pages.Length - 1;
    public bool IsFirstIndex => _currentPageIndex == 0;

    protected override void OnInit()
    {
        base.OnInit();
        foreach (var p in _pages)
        {
            p.gameObject.SetActive(false);
        }

        if(_pageDot != null)
        {
            _pageDot.SetData(_pages.Length);
        }

        ShowSlide(true);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        if(_swipeDirection != null)
        {
            _swipeDirection.SwipeHandler += _swipeDirection_SwipeHandler;
        }
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        if (_swipeDirection != null)
        {
            _swipeDirection.SwipeHandler -= _swipeDirection_SwipeHandler;
        }
    }

    private void _swipeDirection_SwipeHandler(Swipe swipe)
    {
        switch (swipe)
        {
            // A left swipe moves forward and a right swipe moves back.
            case Swipe.left:
                this.Next();
                break;
            case Swipe.right:
                this.Prev();
                break;
        }
    }

    void Update()
    {
    }

    public void Prev()
    {
        if (!_loop)
        {
            if (_currentPageIndex - 1 < 0) { return; }
        }
        else
        {
            // Setting the index one past the end makes the decrement below land on the last page:
            // with 3 pages, Prev from 0 goes to 3, then 2.
            if (_currentPageIndex - 1 < 0)
            {
                _currentPageIndex = _pages.Length;
            }
        }

        _currentPageIndex--;
        ShowSlide(false);
    }

    public void Next()
    {
        if (!_loop)
        {
            if (_currentPageIndex + 1 >= _pages.Length) { return; }
        }
        else
        {
            if(_currentPageIndex + 1 >= _pages.Length)
            {
                // Setting -1 makes the increment give 0: with 3 pages, Next from 2 returns to page
                // 0.
                _currentPageIndex = -1;
            }
        }

        _currentPageIndex++;
        ShowSlide(true);
    }

    private void ShowSlide(bool isNext)
    {
        // Fixed travel distance in local units, not read from the layout.
        float WIDTH = 1200;
        var oldPage = _current;
        var newPage = _pages[_currentPageIndex];
        var toPos = new Vector2(isNext ? WIDTH : -WIDTH, 0);
        // Kills any running tween on the new page, so a fast repeat swipe cannot leave it where an
        // earlier tween ends.
        newPage.DOKill();
        newPage.gameObject.SetActive(true);
        newPage.localPosition = toPos;
        newPage.DOLocalMove(Vector2.zero, 0.3f);

        if (oldPage != null)
        {
            // The old page exits to the opposite side and is deactivated when its tween completes.
            // On Next it leaves toward -1200 while the new page enters from +1200.
            oldPage.DOLocalMove(new Vector2(!isNext ? WIDTH : -WIDTH, 0), 0.3f).OnComplete(() =>
            {
                (oldPage).gameObject.SetActive(false);
            });
        }

        _current = newPage;

        if (_pageDot != null)
        {
            _pageDot.SetActive(_currentPageIndex);
        }

        OnSlideChange();
    }

    /// <summary>
    /// Subclasses can override this to react to a slide change; the base raises SlideChangeHandler.
    /// </summary>
    protected virtual void OnSlideChange()
    {
        SlideChangeHandler?.Invoke(_currentPageIndex);
    }
}
