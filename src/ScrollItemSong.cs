using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The circular song carousel: its ItemSong slots, the layout they share (unit spacing and the
/// bounds where a slot wraps to the other end), dragging, and aligning the nearest slot to the
/// centre. It also holds the shared title texts and disc sprites the slots show.
/// </summary>
public class ScrollItemSong : MonoBehaviour
{
    public enum Direction
    {
        VERTICAL,
        HORIZONTAL
    }

    public static ScrollItemSong Instance { get; private set; }

    public ItemSong[] ListItemSong = new ItemSong[0];
    public Direction direction = Direction.HORIZONTAL;

    /// <summary>
    /// Distance between two neighbouring slots.
    /// </summary>
    public Vector2 unitPos_L = new Vector2(400f, 400f);
    [HideInInspector]
    public Vector2 canvasMaxPos_L;
    [HideInInspector]
    public Vector2 lowerBoundPos_L;
    [HideInInspector]
    public Vector2 upperBoundPos_L;
    [HideInInspector]
    public Vector2 shiftBoundPos_L;

    /// <summary>
    /// Share of the remaining slide distance moved each frame, and the frames a slide lasts.
    /// </summary>
    public float slidingFactor = 0.2f;
    public int slidingFrames = 10;
    /// <summary>
    /// Extra scale of the slot at the centre.
    /// </summary>
    public float scaleFactor = 0.3f;

    public bool alignToCenter = true;
    public bool controlByButton;
    [HideInInspector]
    public bool needToAlignToCenter;
    [HideInInspector]
    public bool isTouch;

    public Sprite ImgNormalDisc;
    public Sprite ImgGreyDisc;
    public Sprite ImgYellowDisc;
    public Sprite ImgArtworkDisc;

    public Text TextNameSong;
    public Text TextNameSong_1;
    public Text TextIndexSong;
    public Image imgIconFaceDance;
    public Transform RectNameParent;

    private Vector3 _lastPointer;

    private void Awake()
    {
        Instance = this;
        RectTransform rectTransform = transform as RectTransform;
        if (rectTransform != null)
        {
            canvasMaxPos_L = rectTransform.rect.size / 2f;
        }
        // Slots sit one unit apart around the centre; one that passes half a unit beyond the
        // outermost slot wraps to the other end. Five slots of 400 sit at -800..800 and wrap at
        // +-1200; four sit at -1000..200 around the centre and wrap at +-1000.
        float half = ListItemSong.Length / 2f + 0.5f;
        upperBoundPos_L = unitPos_L * half;
        lowerBoundPos_L = -upperBoundPos_L;
        shiftBoundPos_L = Vector2.zero;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    private void Update()
    {
        if (controlByButton)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            isTouch = true;
            _lastPointer = Input.mousePosition;
            foreach (ItemSong item in ListItemSong)
            {
                item.keepSliding = false;
            }
        }
        else if (isTouch && Input.GetMouseButton(0))
        {
            Vector3 delta = Input.mousePosition - _lastPointer;
            _lastPointer = Input.mousePosition;
            if (delta != Vector3.zero)
            {
                foreach (ItemSong item in ListItemSong)
                {
                    item.updatePosition(delta);
                }
            }
        }
        else if (isTouch)
        {
            isTouch = false;
            if (alignToCenter)
            {
                alignToCenterSlide();
            }
        }
    }

    /// <summary>
    /// Slides every slot so that the one nearest the centre ends on it.
    /// </summary>
    public void alignToCenterSlide()
    {
        needToAlignToCenter = false;
        if (ListItemSong.Length == 0)
        {
            return;
        }
        float nearest = float.MaxValue;
        foreach (ItemSong item in ListItemSong)
        {
            float position = direction == Direction.HORIZONTAL ? item.transform.localPosition.x : item.transform.localPosition.y;
            if (Mathf.Abs(position) < Mathf.Abs(nearest))
            {
                nearest = position;
            }
        }
        Vector3 distance = direction == Direction.HORIZONTAL ? new Vector3(-nearest, 0f, 0f) : new Vector3(0f, -nearest, 0f);
        foreach (ItemSong item in ListItemSong)
        {
            item.setSlidingDistance(distance, slidingFrames);
        }
    }
}
