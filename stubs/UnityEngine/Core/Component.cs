// Stand-in for UnityEngine's Component and Behaviour (engine not available here): a part of a GameObject,
// forwarding name, transform, GetComponent* and SendMessage to it; Behaviour adds `enabled`.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Forwards each lookup and message to the GameObject set by Attach; unlike Unity, a component
    /// here can exist with no owner, and then name falls back to its own and transform is null.
    /// </summary>
    public class Component : Object
    {
        GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        /// <summary>
        /// Still returns the owner after the component is destroyed, where Unity throws a
        /// MissingReferenceException.
        /// </summary>
        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner?.transform; }
        }

        public override string name
        {
            get { return owner != null ? owner.name : base.name; }
            set
            {
                if (owner != null)
                    owner.name = value;
                else
                    base.name = value;
            }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return owner.GetComponentInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(List<T> results) { owner.GetComponentsInChildren(results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { owner.GetComponentsInChildren(includeInactive, results); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return owner.GetComponentInParent(type); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return owner.GetComponentsInParent<T>(includeInactive); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { owner.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { owner.BroadcastMessage(methodName, parameter, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                Lifecycle.Refresh(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
