// Stand-in for UnityEngine.UI's Dropdown (engine not available here): its options, the chosen one, the caption and the change event.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            [SerializeField]
            private string m_Text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
                set { m_Text = value; }
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField]
        private Text m_CaptionText;
        [SerializeField]
        private int m_Value;
        [SerializeField]
        private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField]
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public Text captionText
        {
            get { return m_CaptionText; }
            set
            {
                m_CaptionText = value;
                RefreshShownValue();
            }
        }

        // Changing the list does not change the caption until the value changes or RefreshShownValue (as in Unity).
        public List<OptionData> options
        {
            get { return m_Options; }
            set
            {
                m_Options = value ?? new List<OptionData>();
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Setting it keeps it inside the options, shows that option and raises onValueChanged when it changes.
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                RefreshShownValue();
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        // Every dropdown Unity makes shows its caption in a child Text "Label" (scripts read it as the dropdown's
        // first Text); a blank one gets that child too.
        protected override void Awake()
        {
            base.Awake();
            if (m_CaptionText == null)
            {
                m_CaptionText = GetComponentInChildren<Text>(true);
            }
            if (m_CaptionText == null)
            {
                GameObject label = new GameObject("Label");
                label.transform.SetParent(transform, false);
                m_CaptionText = label.AddComponent<Text>();
            }
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "";
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options)
            {
                m_Options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }
    }
}
