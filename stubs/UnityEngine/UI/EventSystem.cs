// Stand-in for UnityEngine.EventSystems (engine not available here): UIBehaviour, the pointer event data, the handler
// interfaces and EventSystem (the selected object and the object under the pointer; the player is its input).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    // Base of the UI components; the lifecycle methods are virtual so the UI classes hook them as in Unity.
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }

        public bool IsDestroyed()
        {
            return this == null;
        }
    }

    public class BaseEventData
    {
        private readonly EventSystem eventSystem;
        private bool isUsed;

        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        public GameObject selectedObject
        {
            get { return eventSystem == null ? null : eventSystem.currentSelectedGameObject; }
        }

        public bool used
        {
            get { return isUsed; }
        }

        public void Use()
        {
            isUsed = true;
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public float distance;
        public Vector2 screenPosition;

        public bool isValid
        {
            get { return gameObject != null; }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public GameObject pointerEnter;
        public GameObject pointerPress;
        public GameObject rawPointerPress;
        public GameObject pointerDrag;
        public RaycastResult pointerCurrentRaycast;
        public RaycastResult pointerPressRaycast;
        public List<GameObject> hovered = new List<GameObject>();
        public bool eligibleForClick;
        public int pointerId;
        public Vector2 position;
        public Vector2 delta;
        public Vector2 pressPosition;
        public float clickTime;
        public int clickCount;
        public bool dragging;
        public InputButton button;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            pointerId = -1;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        [NonSerialized, NotCopied]
        private GameObject selected;
        [NonSerialized, NotCopied]
        private bool selecting;

        // The object under the player's pointer while it works a control (IsPointerOverGameObject).
        [NonSerialized, NotCopied]
        public GameObject pointerOverGameObject;

        // Every Unity UI scene holds one; the scenes here are built by the start, so one is made on first use.
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                // Unity's EventSystem.current gives null when no EventSystem is enabled; this stub
                // makes one instead.
                if (systems.Count == 0)
                {
                    GameObject go = new GameObject("EventSystem");
                    Object.DontDestroyOnLoad(go);
                    EventSystem made = go.AddComponent<EventSystem>();
                    if (!systems.Contains(made))
                    {
                        systems.Add(made);
                    }
                }
                return systems[0];
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        public bool alreadySelecting
        {
            get { return selecting; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!systems.Contains(this))
            {
                systems.Add(this);
            }
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }

        // The old selection gets OnDeselect, the new one OnSelect.
        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // Unity logs an error when asked to select while a selection is already under way;
            // this stub returns silently.
            if (selecting || selected == this.selected)
            {
                return;
            }
            selecting = true;
            try
            {
                GameObject old = this.selected;
                this.selected = selected;
                if (old != null)
                {
                    // Unity sends these events through ExecuteEvents, which skips components that
                    // are not active and enabled and logs a handler's exception; here every
                    // handler found is called and an exception leaves the loop.
                    foreach (IDeselectHandler h in old.GetComponents<IDeselectHandler>())
                    {
                        h.OnDeselect(pointer);
                    }
                }
                if (selected != null)
                {
                    foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>())
                    {
                        h.OnSelect(pointer);
                    }
                }
            }
            finally
            {
                selecting = false;
            }
        }

        public bool IsPointerOverGameObject()
        {
            // Unity asks the current input module whether the mouse pointer is over a UI object;
            // this stub only reports whether pointerOverGameObject has been set.
            return pointerOverGameObject != null;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            // pointerId is ignored here, unlike Unity, where the input module checks that pointer.
            return pointerOverGameObject != null;
        }
    }
}
