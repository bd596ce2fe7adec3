// Stand-in for UnityEngine.UI's InputField (engine not available here): the typed text, its limit, focus and events.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, IDeselectHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        private Text m_TextComponent;
        [SerializeField]
        private Graphic m_Placeholder;
        [SerializeField]
        private int m_CharacterLimit;
        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField]
        private string m_Text = "";

        [NonSerialized, NotCopied]
        private bool focused;

        // Setting it keeps what fits the character limit, shows it in the label and raises onValueChanged when it changes.
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
                {
                    v = v.Substring(0, m_CharacterLimit);
                }
                if (v == m_Text)
                {
                    return;
                }
                m_Text = v;
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
            set
            {
                m_Placeholder = value;
                UpdateLabel();
            }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                text = m_Text;
            }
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
            get { return focused; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            // Unity calls DeactivateInputField here, which raises onEndEdit for a focused field;
            // this stub only drops the focus, so no onEndEdit is raised.
            focused = false;
            base.OnDisable();
        }

        // The label shows the text; the placeholder shows while the text is empty.
        private void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = m_Text.Length == 0;
            }
        }

        public void ActivateInputField()
        {
            if (IsActive() && IsInteractable() && !focused)
            {
                // Unity only schedules the focus for its next LateUpdate; this stub focuses and
                // selects the object within this call.
                focused = true;
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        // Leaving the field ends the edit: onEndEdit gets the text.
        public void DeactivateInputField()
        {
            if (focused)
            {
                focused = false;
                m_OnEndEdit.Invoke(m_Text);
            }
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                ActivateInputField();
            }
        }
    }
}
