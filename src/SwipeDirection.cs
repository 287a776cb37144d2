/*
 * Turns a quick press and release into an up, down, left or right swipe and raises SwipeHandler.
 * With _useImageToDetect set, it uses UI drag events on this object in screen coordinates.
 * Otherwise Update polls the mouse and converts points into this RectTransform's local space using
 * Camera.main. Both paths record a start point and time, then pass the end point to
 * ProcessingTouch.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwipeDirection : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Longest time allowed between start and release.
    /// </summary>
    private const float TIME = 0.5f;
    /// <summary>
    /// Shortest travel that counts as a swipe.
    /// </summary>
    private const float DIRECTION = 50f;
    /// <summary>
    /// Movement on the cross axis beyond this cancels the swipe.
    /// </summary>
    private const float DIRECTION_HV = 500f;

    private Vector2 _oldPosition;
    private float _time;
    private bool _isDrag;

    [SerializeField]
    private bool _useImageToDetect = true;

    public event System.Action<Swipe> SwipeHandler;

    void Update()
    {
        if (_useImageToDetect)
        {
            return;
        }

        // The start point is captured once per press; the flag prevents re-capture on later frames
        // while the button is held.
        if (Input.GetMouseButton(0) && !_isDrag)
        {
            _isDrag = true;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, Camera.main, out _oldPosition);
            _time = Time.time;
        }
        if (Input.GetMouseButtonUp(0))
        {
            _isDrag = false;
            Vector2 newPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Input.mousePosition, Camera.main, out newPosition);
            this.ProcessingTouch(newPosition);
        }
    }

    public virtual void OnSwipe(Swipe swipe)
    {
        SwipeHandler?.Invoke(swipe);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!_useImageToDetect)
        {
            return;
        }
        _oldPosition = eventData.position;
        _time = Time.time;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        if (!_useImageToDetect)
        {
            return;
        }

        var newPosition = eventData.position;
        this.ProcessingTouch(eventData.position);
    }

    private void ProcessingTouch(Vector3 position)
    {
        Vector2 newPosition = position;
        // Example: start (100,100) and end (30,120) within 0.5 give a distance of about 72.8, xDis
        // 70 and yDis -20. Horizontal wins, and xDis > 0 gives left.
        if (Time.time - _time <= TIME && Vector2.Distance(_oldPosition, newPosition) >= DIRECTION)
        {
            float yDis = _oldPosition.y - newPosition.y;
            float xDis = _oldPosition.x - newPosition.x;

            var yAbs = Mathf.Abs(yDis);
            var xAbs = Mathf.Abs(xDis);

            //Compare Vertical and Horizontal
            if (yAbs > xAbs)
            {
                // A tie between the axes falls to the horizontal branch.
                if (xAbs > DIRECTION_HV)
                {
                    return;
                }

                // Old y minus new y below zero means the pointer moved toward larger y.
                if (yDis < 0)
                {
                    this.OnSwipe(Swipe.up);
                }
                else if (yDis > 0)
                {
                    this.OnSwipe(Swipe.down);
                }
            }
            else
            {

                if (yAbs > DIRECTION_HV)
                {
                    return;
                }

                if (xDis > 0)
                {
                    this.OnSwipe(Swipe.left);
                }
                else if (xDis < 0)
                {
                    this.OnSwipe(Swipe.right);
                }
            }
        }
    }
}
