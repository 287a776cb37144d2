// Stand-in for Unity's UnityEngine.UI.Slider (left to right): a value clamped to [minValue,
// maxValue], rounded when wholeNumbers, raising onValueChanged when it changes; the fill rect's
// right anchor (or its filled Image's fillAmount) and the handle's anchors follow the normalized
// value.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's Slider, nothing here answers pointer drags, clicks on the track or keyboard
    /// moves, and no direction can be chosen; the value changes only when set from code.
    /// </summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private RectTransform m_FillRect;
        [SerializeField] private RectTransform m_HandleRect;
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private bool m_WholeNumbers;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public virtual float value
        {
            get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get
            {
                if (Mathf.Approximately(m_MinValue, m_MaxValue))
                {
                    return 0f;
                }
                return Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
            }
            set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private float ClampValue(float input)
        {
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            return m_WholeNumbers ? Mathf.Round(newValue) : newValue;
        }

        private void Set(float input, bool sendCallback)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            UpdateVisuals();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }

        private void UpdateVisuals()
        {
            float n = normalizedValue;
            if (m_FillRect != null)
            {
                Image fillImage = m_FillRect.GetComponent<Image>();
                Vector2 anchorMin = Vector2.zero;
                Vector2 anchorMax = Vector2.one;
                if (fillImage != null && fillImage.type == Image.Type.Filled)
                {
                    fillImage.fillAmount = n;
                }
                else
                {
                    anchorMax.x = n;
                }
                m_FillRect.anchorMin = anchorMin;
                m_FillRect.anchorMax = anchorMax;
            }
            if (m_HandleRect != null)
            {
                Vector2 anchorMin = Vector2.zero;
                Vector2 anchorMax = Vector2.one;
                anchorMin.x = n;
                anchorMax.x = n;
                m_HandleRect.anchorMin = anchorMin;
                m_HandleRect.anchorMax = anchorMax;
            }
        }
    }
}
