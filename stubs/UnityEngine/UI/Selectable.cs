// Stand-in for Unity's UnityEngine.UI.Selectable with ColorBlock and Navigation: the base of the
// controls a person can use. It is interactable when its own flag is on and no CanvasGroup above it
// (up to one that ignores its parents) turns interaction off. A colour-tint transition tints the
// target graphic's CanvasRenderer for the normal, pressed and disabled states, as Unity does.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        [SerializeField] private Color m_NormalColor;
        [SerializeField] private Color m_HighlightedColor;
        [SerializeField] private Color m_PressedColor;
        [SerializeField] private Color m_DisabledColor;
        [SerializeField] private float m_ColorMultiplier;
        [SerializeField] private float m_FadeDuration;

        public Color normalColor
        {
            get { return m_NormalColor; }
            set { m_NormalColor = value; }
        }

        public Color highlightedColor
        {
            get { return m_HighlightedColor; }
            set { m_HighlightedColor = value; }
        }

        public Color pressedColor
        {
            get { return m_PressedColor; }
            set { m_PressedColor = value; }
        }

        public Color disabledColor
        {
            get { return m_DisabledColor; }
            set { m_DisabledColor = value; }
        }

        public float colorMultiplier
        {
            get { return m_ColorMultiplier; }
            set { m_ColorMultiplier = value; }
        }

        public float fadeDuration
        {
            get { return m_FadeDuration; }
            set { m_FadeDuration = value; }
        }

        public static ColorBlock defaultColorBlock
        {
            get
            {
                var block = new ColorBlock();
                block.m_NormalColor = new Color(1f, 1f, 1f, 1f);
                block.m_HighlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f);
                block.m_PressedColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 1f);
                block.m_DisabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5f);
                block.m_ColorMultiplier = 1f;
                block.m_FadeDuration = 0.1f;
                return block;
            }
        }
    }

    [Serializable]
    public struct Navigation
    {
        /// <summary>
        /// Unity's Navigation.Mode also has Horizontal, Vertical and Explicit modes and Navigation
        /// carries explicit neighbours; this stub defines only None and Automatic.
        /// </summary>
        [Flags]
        public enum Mode
        {
            None = 0,
            Automatic = 3
        }

        [SerializeField] private Mode m_Mode;

        public Mode mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public static Navigation defaultNavigation
        {
            get
            {
                var nav = new Navigation();
                nav.m_Mode = Mode.Automatic;
                return nav;
            }
        }
    }

    /// <summary>
    /// Unity's Selectable also handles pointer enter and exit events, which set and clear its
    /// pointer-inside state; none are handled here.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, ISelectHandler, IDeselectHandler
    {
        protected enum SelectionState
        {
            Normal,
            Highlighted,
            Pressed,
            Disabled
        }

        [SerializeField] private Navigation m_Navigation = Navigation.defaultNavigation;
        [SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;
        private bool m_PointerInside;
        private bool m_PointerDown;
        private bool m_HasSelection;

        public Navigation navigation
        {
            get { return m_Navigation; }
            set { m_Navigation = value; }
        }

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set
            {
                m_TargetGraphic = value;
                OnSetProperty();
            }
        }

        public Image image
        {
            get { return m_TargetGraphic as Image; }
            set { targetGraphic = value; }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }
                m_Interactable = value;
                EventSystem es = EventSystem.current;
                if (!m_Interactable && es != null && es.currentSelectedGameObject == gameObject)
                {
                    es.SetSelectedGameObject(null);
                }
                OnSetProperty();
            }
        }

        protected override void Awake()
        {
            if (m_TargetGraphic == null)
            {
                m_TargetGraphic = GetComponent<Graphic>();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EventSystem es = EventSystem.current;
            m_HasSelection = es != null && es.currentSelectedGameObject == gameObject;
            DoStateTransition(CurrentSelectionState, true);
        }

        protected override void OnDisable()
        {
            m_PointerDown = false;
            m_PointerInside = false;
            m_HasSelection = false;
            DoStateTransition(SelectionState.Normal, true);
            base.OnDisable();
        }

        // Its own flag, and no CanvasGroup above it turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                    if (group.ignoreParentGroups)
                    {
                        stop = true;
                    }
                }
                if (stop)
                {
                    break;
                }
            }
            return true;
        }

        protected SelectionState CurrentSelectionState
        {
            get
            {
                if (!IsInteractable())
                {
                    return SelectionState.Disabled;
                }
                if (m_PointerDown && m_PointerInside)
                {
                    return SelectionState.Pressed;
                }
                if (m_HasSelection || m_PointerInside)
                {
                    return SelectionState.Highlighted;
                }
                return SelectionState.Normal;
            }
        }

        private void OnSetProperty()
        {
            if (isActiveAndEnabled)
            {
                DoStateTransition(CurrentSelectionState, false);
            }
        }

        /// <summary>
        /// Only a colour tint is done: Unity's Selectable also offers none, sprite-swap and
        /// animation transitions chosen by its transition field, which this stub does not have.
        /// </summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (m_TargetGraphic == null)
            {
                return;
            }
            Color tint;
            switch (state)
            {
                case SelectionState.Highlighted:
                    tint = m_Colors.highlightedColor;
                    break;
                case SelectionState.Pressed:
                    tint = m_Colors.pressedColor;
                    break;
                case SelectionState.Disabled:
                    tint = m_Colors.disabledColor;
                    break;
                default:
                    tint = m_Colors.normalColor;
                    break;
            }
            m_TargetGraphic.CrossFadeColor(tint * m_Colors.colorMultiplier, instant ? 0f : m_Colors.fadeDuration, true, true);
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }
            m_PointerDown = true;
            // A press marks the pointer as inside and only OnDisable clears that mark, unlike
            // Unity, where pointer enter and exit set and clear it; so after a tap here the
            // control stays Highlighted rather than returning to Normal.
            m_PointerInside = true;
            DoStateTransition(CurrentSelectionState, false);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            m_PointerDown = false;
            DoStateTransition(CurrentSelectionState, false);
        }

        public virtual void OnSelect(BaseEventData eventData)
        {
            m_HasSelection = true;
            DoStateTransition(CurrentSelectionState, false);
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            m_HasSelection = false;
            DoStateTransition(CurrentSelectionState, false);
        }
    }
}
