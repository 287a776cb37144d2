// Stand-in for Unity's UnityEngine.UI.CanvasScaler: it works out the scale factor of its root
// canvas from the screen size each frame, as Unity's does (constant pixel size, scale with screen
// size by width/height match, expand or shrink, or constant physical size from the screen dpi).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        [SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] private float m_ScaleFactor = 1f;
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField] private ScreenMatchMode m_ScreenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        [SerializeField] private float m_MatchWidthOrHeight;

        public ScaleMode uiScaleMode
        {
            get { return m_UiScaleMode; }
            set { m_UiScaleMode = value; }
        }

        public float scaleFactor
        {
            get { return m_ScaleFactor; }
            set { m_ScaleFactor = Mathf.Max(0.01f, value); }
        }

        public ScreenMatchMode screenMatchMode
        {
            get { return m_ScreenMatchMode; }
            set { m_ScreenMatchMode = value; }
        }

        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }

        /// <summary>
        /// There is no OnDisable here: Unity resets the canvas scale factor to 1 on disable, but
        /// this stub keeps the last one.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            Handle();
        }

        protected virtual void Update()
        {
            Handle();
        }

        private void Handle()
        {
            Canvas canvas = GetComponent<Canvas>();
            // A world-space canvas is left as it is here, whereas Unity's scaler sets its scale
            // factor from dynamic pixels per unit.
            if (canvas == null || !canvas.isRootCanvas || canvas.renderMode == RenderMode.WorldSpace)
            {
                return;
            }
            switch (m_UiScaleMode)
            {
                case ScaleMode.ConstantPixelSize:
                    canvas.scaleFactor = m_ScaleFactor;
                    break;
                case ScaleMode.ScaleWithScreenSize:
                    canvas.scaleFactor = ScreenSizeScale();
                    break;
                // Unlike Unity, no fallback dpi is used, so a Screen.dpi of 0 gives a scale factor
                // of 0.
                case ScaleMode.ConstantPhysicalSize:
                    // Points: 72 per inch.
                    canvas.scaleFactor = Screen.dpi / 72f;
                    break;
            }
        }

        private float ScreenSizeScale()
        {
            var screenSize = new Vector2(Screen.width, Screen.height);
            if (m_ReferenceResolution.x <= 0f || m_ReferenceResolution.y <= 0f)
            {
                return 1f;
            }
            switch (m_ScreenMatchMode)
            {
                case ScreenMatchMode.Expand:
                    return Mathf.Min(screenSize.x / m_ReferenceResolution.x, screenSize.y / m_ReferenceResolution.y);
                case ScreenMatchMode.Shrink:
                    return Mathf.Max(screenSize.x / m_ReferenceResolution.x, screenSize.y / m_ReferenceResolution.y);
                default:
                    float logWidth = (float)Math.Log(screenSize.x / m_ReferenceResolution.x, 2.0);
                    float logHeight = (float)Math.Log(screenSize.y / m_ReferenceResolution.y, 2.0);
                    float logWeighted = Mathf.Lerp(logWidth, logHeight, m_MatchWidthOrHeight);
                    return Mathf.Pow(2f, logWeighted);
            }
        }
    }
}
