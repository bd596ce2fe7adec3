// Stand-in for UnityEngine.UI's ScrollRect (engine not available here): the scroll position as plain state with its change event.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        [SerializeField]
        private RectTransform m_Content;
        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        // 0..1 on each axis: (0, 1) is the top left, where a list starts.
        [SerializeField]
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        [NonSerialized]
        private Vector2 m_Velocity;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Nothing moves on its own here (no drag), so the velocity is what was last set.
        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set { SetPosition(value); }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { SetPosition(new Vector2(value, m_NormalizedPosition.y)); }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { SetPosition(new Vector2(m_NormalizedPosition.x, value)); }
        }

        private void SetPosition(Vector2 position)
        {
            position = new Vector2(Mathf.Clamp01(position.x), Mathf.Clamp01(position.y));
            if (position == m_NormalizedPosition)
            {
                return;
            }
            m_NormalizedPosition = position;
            m_OnValueChanged.Invoke(position);
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }
    }
}
