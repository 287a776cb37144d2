/*
 * Runs a paged welcome slideshow that ends with a start button, which closes the popup and runs an
 * optional callback. Callers wrap the callback with BuildData and pass the Hashtable as show data;
 * OnShow reads it back under the Handler key. The next and prev buttons move the SlideBox. Each
 * slide change re-runs UpdateButtonSlide, which hides next and the page dots on the last page,
 * shows start only there, and hides prev on the first page.
 */
using Zalvevik.Common.Popup;
using UnityEngine;
using UnityEngine.UI;

public class WelcomePopup : BasePopup
{
    private const string HANDLER_KEY = "Handler";

    [SerializeField] private Button _startButton, _nextButton, _prevButton;
    [SerializeField] private SlideBox _slide;
    [SerializeField] private PageDot _pageDot;

    System.Action _handler;
    

    public override string PopupName => "Welcome";

    public static System.Collections.Hashtable BuildData(System.Action handler)
    {
        System.Collections.Hashtable result = new System.Collections.Hashtable();
        // The callback goes under HANDLER_KEY, the same key OnShow reads.
        result.Add(HANDLER_KEY, handler);
        return result;
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
        _nextButton.onClick.AddListener(OnClickNextButtonHandler);
        _prevButton.onClick.AddListener(OnClickPrevButtonHandler);
        _slide.SlideChangeHandler += Silde_SlideChangeHandler;

        _startButton.onClick.AddListener(OnClickStartButtonHandler);
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
        _nextButton.onClick.RemoveListener(OnClickNextButtonHandler);
        _prevButton.onClick.RemoveListener(OnClickPrevButtonHandler);
        _slide.SlideChangeHandler -= Silde_SlideChangeHandler;

        _startButton.onClick.RemoveListener(OnClickStartButtonHandler);
    }

    void OnClickStartButtonHandler()
    {
        // Hiding and the callback run after 0.5 s, and _handler is read when the delay ends.
        GameUtils.RunDelay(this, () =>
        {
            HidePopupSelf();
            if (_handler != null)
            {
                _handler();
            }
        }, 0.5f);
    }

    protected override void OnInit()
    {
        base.OnInit();
        // Sets the initial button state before any slide-change event has fired.
        UpdateButtonSlide();
    }

    protected override void OnShow(object data)
    {
        base.OnShow(data);
        // Null data keeps any earlier _handler; non-null data is expected to be a Hashtable from
        // BuildData.
        if (data != null)
        {
            System.Collections.Hashtable info = data as System.Collections.Hashtable;
            _handler = (System.Action)info[HANDLER_KEY];
        }
    }

    void Silde_SlideChangeHandler(int index)
    {
        UpdateButtonSlide();
    }

    void UpdateButtonSlide()
    {
        _nextButton.gameObject.SetActive(!_slide.IsLastIndex);
        _prevButton.gameObject.SetActive(!_slide.IsFirstIndex);
        _startButton.gameObject.SetActive(_slide.IsLastIndex);
        _pageDot.gameObject.SetActive(!_slide.IsLastIndex);
    }

    void OnClickPrevButtonHandler()
    {
        _slide.Prev();
    }

    void OnClickNextButtonHandler()
    {
        _slide.Next();
    }
}
