// Stand-in for UnityEngine.UI's Slider (engine not available here): a clamped value with its change event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// No fill or handle moves here and dragging does nothing, unlike Unity's Slider, which moves
    /// its handle and sets the value from drags.
    /// </summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private float m_MinValue;
        [SerializeField]
        private float m_MaxValue = 1f;
        [SerializeField]
        private bool m_WholeNumbers;
        [SerializeField]
        private float m_Value;
        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        // Changing the range or rounding keeps the value inside it (raising onValueChanged if that moves it).
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                this.value = m_Value;
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                this.value = m_Value;
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                m_WholeNumbers = value;
                this.value = m_Value;
            }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_WholeNumbers)
                {
                    v = Mathf.Round(v);
                }
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }
}
