/*
 * A single FancyScrollView cell that shows one game's name and icon and takes its look from its
 * scroll position. The scroll view calls SetContext, then UpdateContent with data and
 * UpdatePosition as scrolling moves. The position seeks a paused Animator clip instead of moving
 * the transform. Clicks go back through the shared context so the view can scroll to this cell.
 */
using UnityEngine;
using FancyScrollView;
using UnityEngine.UI;

public class SelectGameCell : FancyScrollViewCell<SelectGameData, ScrollViewContext>

{
    [SerializeField] Animator animator = default;
    [SerializeField] Image iconImg = default;
    [SerializeField] Button button = default;
    [SerializeField] Text nameTxt;

    ScrollViewContext context;

    static readonly int scrollTriggerHash = Animator.StringToHash("scroll");

    /// アニメーターのステートを更新するために現在位置を保持しておきます
    float currentPosition = 0;

    void Start()
    {
        var rect = transform as RectTransform;
        rect.anchorMax = Vector2.one;
        rect.anchorMin = Vector2.zero;
        rect.anchoredPosition3D = Vector3.zero;
        // Anchors are stretched to fill the parent first, then the position kept from any earlier
        // UpdatePosition call is applied to the animator.
        UpdatePosition(currentPosition);
        button.onClick.AddListener(OnPressedCell);
    }
    public override void SetContext(ScrollViewContext context)
    {
        this.context = context;
    }

    public override void UpdateContent(SelectGameData data)
    {
        if (data == null)
        {
            Debug.LogError("update content data == null");
            return;
        }
        // Without a context the text and icon are left unchanged, so SetContext must run before
        // content updates take effect.
        if (context != null)
        {
            nameTxt.text = data.name;
            iconImg.sprite = SingletonMono<LoadIcons>.Instance.GetIcon(data.id);
        }
    }



    public override void UpdatePosition(float position)
    {
        currentPosition = position;
        // The position is used as normalized time in the scroll state, and speed 0 freezes the
        // clip there, so the animation acts as a curve from position to pose.
        animator.Play(scrollTriggerHash, -1, position);
        animator.speed = 0;
    }

    // GameObject がアクティブになった時に現在位置を再設定します
    void OnEnable() => UpdatePosition(currentPosition);

    void OnPressedCell()
    {
        if (context != null)
        {
            context.OnPressedSelectGameCell(this);
            SoundManager.instance.PlaySound(SoundManager.AUDIOLIST.btn_tap);
        }
    }
}
