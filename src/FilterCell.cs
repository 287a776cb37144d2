using UnityEngine.UI;
using FancyScrollView;
using UnityEngine;

/// <summary>
/// A cell in the filter carousel. Its look comes from the "scroll" animation, sampled at the cell's
/// position in the viewport.
/// </summary>
public class FilterCell : FancyScrollViewCell<ConfigFilterRecord , ScrollViewContext>
{
    // Animator that plays the scroll animation.
    [SerializeField] Animator animator = default;
    [SerializeField] Image iconFilterImg = default;
    [SerializeField] Button button;

    static readonly int scrollTriggerHash = Animator.StringToHash("scroll");
    ScrollViewContext context;

    float currentPosition = 0;

    /// <summary>
    /// Stretches the cell to fill its parent and samples the position that the scroller has already
    /// set, or 0 before the first scroll update arrives.
    /// </summary>
    void Start()
    {
        var rectTransform=transform as RectTransform;
        rectTransform.anchorMax=Vector2.one;
        rectTransform.anchorMin=Vector2.zero;
        rectTransform.anchoredPosition3D=Vector3.zero;
        UpdatePosition(currentPosition);

        button.onClick.AddListener(OnPressedCell);
    }

    public override void SetContext(ScrollViewContext context) => this.context = context;


    public override void UpdateContent(ConfigFilterRecord data)
    {
        if (data == null)
        {
            Debug.LogError("update content data == null");
            return;
        }
        // With no context yet, the icon is left as it is and presses are ignored.
        if (context != null)
        {
            iconFilterImg.sprite = SingletonMono<LoadIcons>.Instance.GetIcon(data.id.ToString());
        }
    }


    // Animate the content according to the position within the viewport.
    public override void UpdatePosition(float position)
    {
        currentPosition = position;

        // Treats position as normalized time in the "scroll" state, so a position of 0.5 shows the
        // middle frame. Speed 0 holds that frame rather than letting it play on.
        animator.Play(scrollTriggerHash, -1, position);
        animator.speed = 0; // Pause
    }

    // GameObject live cycle

    void OnEnable() => UpdatePosition(currentPosition);

    void OnPressedCell()
    {
        if (context != null)
        {
            context.OnPressedFilterCell(this);
        }
    }
}
