// Stand-in for UnityEngine.UI's Selectable, Button, Toggle and ToggleGroup (engine not available here): controls
// that take taps when interactable, with real events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// No colour or sprite transition reaches the target graphic here and there is no navigation,
    /// unlike Unity's Selectable, which changes the graphic with its state.
    /// </summary>
    public class Selectable : UIBehaviour, IPointerDownHandler
    {
        [SerializeField]
        private bool m_Interactable = true;
        [SerializeField]
        private Graphic m_TargetGraphic;

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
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
                // EventSystem.current is not checked for null here, unlike Unity, which checks it
                // before clearing the selection.
                if (!value && EventSystem.current.currentSelectedGameObject == gameObject)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                }
            }
        }

        // Interactable itself and not inside a CanvasGroup that turns interaction off.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled)
                    {
                        continue;
                    }
                    if (!g.interactable)
                    {
                        return false;
                    }
                    if (g.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_TargetGraphic == null)
            {
                m_TargetGraphic = GetComponent<Graphic>();
            }
        }

        // A press selects the control (EventSystem.currentSelectedGameObject).
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable())
            {
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            }
        }
    }

    // A button carries an Image as its target graphic (as the buttons Unity makes do).
    [RequireComponent(typeof(Image))]
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>
        /// Only a left click invokes onClick here, with no submit handling, unlike Unity's Button,
        /// which also clicks on submit; Unity's Button also does not require an Image.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                m_OnClick.Invoke();
            }
        }
    }

    /// <summary>
    /// No checkmark graphic is shown or hidden here and there is no submit handling, unlike Unity's
    /// Toggle, which does both.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        // Set by code or by the start.
        private ToggleGroup m_Group;
        [SerializeField]
        private bool m_IsOn;

        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set { SetToggleGroup(value, true); }
        }

        // Setting it raises onValueChanged when it changes; in a group, turning one on turns the others off, and the
        // last one stays on unless the group allows switching off.
        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
        }

        protected override void OnDisable()
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
            base.OnDisable();
        }

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
            if (setMemberValue)
            {
                m_Group = newGroup;
            }
            if (newGroup != null && IsActive())
            {
                newGroup.RegisterToggle(this);
                if (m_IsOn)
                {
                    newGroup.NotifyToggleOn(this);
                }
            }
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            if (m_Group != null && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
            }
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>
    /// Nothing here turns a toggle on when none is on and switching off is not allowed, unlike
    /// Unity, which does so when the group is enabled.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField]
        private bool m_AllowSwitchOff;

        // Filled by the toggles as they are enabled or joined; not copied by a clone.
        [NonSerialized, NotCopied]
        private List<Toggle> toggles;

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        private List<Toggle> Members
        {
            get
            {
                if (toggles == null)
                {
                    toggles = new List<Toggle>();
                }
                toggles.RemoveAll(t => t == null || t.group != this);
                return toggles;
            }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!Members.Contains(toggle))
            {
                Members.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            Members.Remove(toggle);
        }

        // Turns the other toggles of the group off (each raising its onValueChanged).
        public void NotifyToggleOn(Toggle toggle)
        {
            if (!Members.Contains(toggle))
            {
                throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
            }
            foreach (Toggle t in Members.ToArray())
            {
                if (t != toggle)
                {
                    t.isOn = false;
                }
            }
        }

        public bool AnyTogglesOn()
        {
            return Members.Any(t => t.isOn);
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return Members.Where(t => t.isOn).ToList();
        }

        public void SetAllTogglesOff()
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in Members.ToArray())
            {
                t.isOn = false;
            }
            m_AllowSwitchOff = old;
        }
    }
}
