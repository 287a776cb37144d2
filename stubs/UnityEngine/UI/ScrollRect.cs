// Stand-in for Unity's UnityEngine.UI.ScrollRect: content moved inside a viewport by code (no drag
// is ever sent: the host only taps), with Unity's normalized positions (from the content's and
// viewport's rects), movement types (clamped, elastic, unrestricted), the elastic return with
// inertia, and onValueChanged raised when the content moves (at once when the position is set from
// code, otherwise in LateUpdate as Unity does).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's ScrollRect also links horizontal and vertical scrollbars and answers the scroll
    /// wheel through its scroll handler; this stub has neither, so the content moves only through
    /// the normalized positions and the per-frame elastic and inertia step.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        /// <summary>
        /// Unity exposes movementType, elasticity, inertia and decelerationRate as public
        /// properties; here they are only serialized fields, so code cannot change them at run
        /// time.
        /// </summary>
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private bool m_Inertia = true;
        [SerializeField] private float m_DecelerationRate = 0.135f;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        private Vector2 m_Velocity;
        private Vector2 m_ViewMin;
        private Vector2 m_ViewMax;
        private Vector2 m_ContentMin;
        private Vector2 m_ContentMax;
        private Vector2 m_PrevPosition = Vector2.zero;
        private Vector2 m_PrevViewMin;
        private Vector2 m_PrevViewMax;
        private Vector2 m_PrevContentMin;
        private Vector2 m_PrevContentMax;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
        }

        // A ScrollRect made without a content uses the first child rect (of the viewport when
        // it has one).
        protected override void Awake()
        {
            base.Awake();
            // Unity's ScrollRect does not look for a content this way; its content stays unset
            // until it is assigned.
            if (m_Content == null)
            {
                Transform holder = m_Viewport != null && m_Viewport.childCount > 0 ? m_Viewport : transform;
                foreach (Transform child in holder)
                {
                    if (child is RectTransform rect)
                    {
                        m_Content = rect;
                        break;
                    }
                }
            }
        }

        protected override void OnDisable()
        {
            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        // ---- normalized position ----

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
                RaiseIfMoved();
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set
            {
                SetNormalizedPosition(value, 0);
                RaiseIfMoved();
            }
        }

        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set
            {
                SetNormalizedPosition(value, 1);
                RaiseIfMoved();
            }
        }

        private float GetNormalizedPosition(int axis)
        {
            UpdateBounds();
            float contentSize = m_ContentMax[axis] - m_ContentMin[axis];
            float viewSize = m_ViewMax[axis] - m_ViewMin[axis];
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize))
            {
                return m_ViewMin[axis] > m_ContentMin[axis] ? 1f : 0f;
            }
            return (m_ViewMin[axis] - m_ContentMin[axis]) / (contentSize - viewSize);
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
            {
                return;
            }
            UpdateBounds();
            float hiddenLength = (m_ContentMax[axis] - m_ContentMin[axis]) - (m_ViewMax[axis] - m_ViewMin[axis]);
            float contentMinPosition = m_ViewMin[axis] - value * hiddenLength;
            float newLocalPosition = m_Content.localPosition[axis] + contentMinPosition - m_ContentMin[axis];
            Vector3 localPosition = m_Content.localPosition;
            if (Mathf.Abs(localPosition[axis] - newLocalPosition) > 0.01f)
            {
                localPosition[axis] = newLocalPosition;
                m_Content.localPosition = localPosition;
                Vector2 v = m_Velocity;
                v[axis] = 0f;
                m_Velocity = v;
                UpdateBounds();
            }
        }

        // ---- bounds: the content's and the view's rects in the view's space ----

        private void UpdateBounds()
        {
            Rect view = viewRect.rect;
            m_ViewMin = new Vector2(view.xMin, view.yMin);
            m_ViewMax = new Vector2(view.xMax, view.yMax);
            if (m_Content == null)
            {
                m_ContentMin = m_ViewMin;
                m_ContentMax = m_ViewMax;
                return;
            }
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            foreach (Vector3 corner in corners)
            {
                Vector3 p = viewRect.InverseTransformPoint(corner);
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            // A content smaller than the view is placed by its pivot within the view's size.
            for (int axis = 0; axis < 2; axis++)
            {
                float excess = (m_ViewMax[axis] - m_ViewMin[axis]) - (max[axis] - min[axis]);
                if (excess > 0f)
                {
                    float pivot = m_Content.pivot[axis];
                    min[axis] -= excess * pivot;
                    max[axis] += excess * (1f - pivot);
                }
            }
            m_ContentMin = min;
            m_ContentMax = max;
        }

        // How far the content must move to lie within the view on each scrolled axis.
        private Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted)
            {
                return offset;
            }
            Vector2 min = m_ContentMin;
            Vector2 max = m_ContentMax;
            if (m_Horizontal)
            {
                min.x += delta.x;
                max.x += delta.x;
                if (min.x > m_ViewMin.x)
                {
                    offset.x = m_ViewMin.x - min.x;
                }
                else if (max.x < m_ViewMax.x)
                {
                    offset.x = m_ViewMax.x - max.x;
                }
            }
            if (m_Vertical)
            {
                min.y += delta.y;
                max.y += delta.y;
                if (max.y < m_ViewMax.y)
                {
                    offset.y = m_ViewMax.y - max.y;
                }
                else if (min.y > m_ViewMin.y)
                {
                    offset.y = m_ViewMin.y - min.y;
                }
            }
            return offset;
        }

        private void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal)
            {
                position.x = m_Content.anchoredPosition.x;
            }
            if (!m_Vertical)
            {
                position.y = m_Content.anchoredPosition.y;
            }
            if (position != m_Content.anchoredPosition)
            {
                m_Content.anchoredPosition = position;
                UpdateBounds();
            }
        }

        // ---- per frame: inertia, elastic return, onValueChanged ----

        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }
            UpdateBounds();
            float deltaTime = Time.unscaledDeltaTime;
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (deltaTime > 0f && (offset != Vector2.zero || m_Velocity != Vector2.zero))
            {
                Vector2 position = m_Content.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (m_MovementType == MovementType.Elastic && offset[axis] != 0f)
                    {
                        float speed = m_Velocity[axis];
                        position[axis] = Mathf.SmoothDamp(m_Content.anchoredPosition[axis], m_Content.anchoredPosition[axis] + offset[axis], ref speed, m_Elasticity, Mathf.Infinity, deltaTime);
                        if (Mathf.Abs(speed) < 1f)
                        {
                            speed = 0f;
                        }
                        m_Velocity[axis] = speed;
                    }
                    else if (m_Inertia)
                    {
                        float speed = m_Velocity[axis] * Mathf.Pow(m_DecelerationRate, deltaTime);
                        if (Mathf.Abs(speed) < 1f)
                        {
                            speed = 0f;
                        }
                        m_Velocity[axis] = speed;
                        position[axis] += speed * deltaTime;
                    }
                    else
                    {
                        m_Velocity[axis] = 0f;
                    }
                }
                if (m_MovementType == MovementType.Clamped)
                {
                    offset = CalculateOffset(position - m_Content.anchoredPosition);
                    position += offset;
                }
                SetContentAnchoredPosition(position);
            }
            RaiseIfMoved();
        }

        private bool Moved()
        {
            return m_Content != null && (m_ViewMin != m_PrevViewMin || m_ViewMax != m_PrevViewMax || m_ContentMin != m_PrevContentMin
                || m_ContentMax != m_PrevContentMax || m_Content.anchoredPosition != m_PrevPosition);
        }

        private void RaiseIfMoved()
        {
            UpdateBounds();
            if (!Moved())
            {
                return;
            }
            UpdatePrevData();
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        private void UpdatePrevData()
        {
            m_PrevPosition = m_Content == null ? Vector2.zero : m_Content.anchoredPosition;
            m_PrevViewMin = m_ViewMin;
            m_PrevViewMax = m_ViewMax;
            m_PrevContentMin = m_ContentMin;
            m_PrevContentMax = m_ContentMax;
        }
    }
}
