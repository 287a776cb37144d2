// Stand-in for Unity's UnityEngine.UI.InputField: the text (limited to characterLimit and passed
// through onValidateInput when one is set, else checked by its content type), onValueChanged on
// each change, focus (isFocused) and onEndEdit when focus is lost. Its text component shows the
// text and its placeholder shows while the text is empty. TypeText is the host's way in: a person
// focusing the field and typing.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public enum ContentType
        {
            Standard,
            IntegerNumber = 2
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] private Text m_TextComponent;
        [SerializeField] private Graphic m_Placeholder;
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private ContentType m_ContentType;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] private string m_Text = "";
        private bool m_AllowInput;

        public OnValidateInput onValidateInput { get; set; }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                {
                    m_Text = m_Text.Substring(0, m_CharacterLimit);
                    UpdateLabel();
                }
            }
        }

        public ContentType contentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        // Setting the text from code: validated and limited as typing is, onValueChanged raised
        // when it changes.
        public string text
        {
            get { return m_Text; }
            set
            {
                if (value == null)
                {
                    value = "";
                }
                value = value.Replace("\0", string.Empty);
                if (m_Text == value)
                {
                    return;
                }
                string newText;
                if (onValidateInput != null || m_ContentType != ContentType.Standard)
                {
                    newText = "";
                    int count = m_CharacterLimit > 0 ? Math.Min(m_CharacterLimit, value.Length) : value.Length;
                    for (int i = 0; i < count; i++)
                    {
                        char c = Validate(newText, value[i]);
                        if (c != 0)
                        {
                            newText += c;
                        }
                    }
                }
                else
                {
                    newText = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
                }
                m_Text = newText;
                SendOnValueChangedAndUpdateLabel();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Text == null)
            {
                m_Text = "";
            }
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || m_AllowInput)
            {
                return;
            }
            m_AllowInput = true;
            UpdateLabel();
        }

        public void DeactivateInputField()
        {
            if (!m_AllowInput)
            {
                return;
            }
            m_AllowInput = false;
            UpdateLabel();
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }
            ActivateInputField();
        }

        // Not a Unity API: the host's `type` command. The person taps the field (focusing it, its
        // text selected whole), types each character (passed through Validate, a '\0' result
        // dropping it, and kept within characterLimit; the first kept character replaces
        // the old text; onValueChanged after each change), then closes the keyboard: the field
        // loses focus and raises onEndEdit.
        public void TypeText(string typed)
        {
            if (!IsActive() || !IsInteractable())
            {
                Debug.LogWarning("InputField " + name + " does not take input (inactive or not interactable)");
                return;
            }
            ActivateInputField();
            bool replaced = false;
            foreach (char typedChar in typed ?? "")
            {
                string current = replaced ? m_Text : "";
                char c = Validate(current, typedChar);
                if (c == 0)
                {
                    continue;
                }
                if (m_CharacterLimit > 0 && current.Length >= m_CharacterLimit)
                {
                    continue;
                }
                m_Text = current + c;
                replaced = true;
                SendOnValueChangedAndUpdateLabel();
            }
            if (!replaced && string.IsNullOrEmpty(typed) && m_Text.Length > 0)
            {
                // Nothing typed over the selected text: it is deleted.
                m_Text = "";
                SendOnValueChangedAndUpdateLabel();
            }
            DeactivateInputField();
        }

        // A character added at the text's end as the field takes it: through onValidateInput when
        // one is set, else by the content type (an integer takes digits and a leading minus); '\0'
        // drops it.
        private char Validate(string current, char c)
        {
            if (onValidateInput != null)
            {
                return onValidateInput(current, current.Length, c);
            }
            if (m_ContentType == ContentType.IntegerNumber && !char.IsAsciiDigit(c) && !(c == '-' && current.Length == 0))
            {
                return '\0';
            }
            return c;
        }

        private void SendOnValueChangedAndUpdateLabel()
        {
            m_OnValueChanged.Invoke(m_Text);
            UpdateLabel();
        }

        private void UpdateLabel()
        {
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            }
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
        }
    }
}
