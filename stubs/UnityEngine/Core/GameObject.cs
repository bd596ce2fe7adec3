// Stand-in for UnityEngine's GameObject (engine not available here): a node of the object tree holding components,
// with activation (Awake/OnEnable/OnDisable through Lifecycle), Find, GetComponent* and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;      // prefab / Resources asset: outside the scene
        internal bool keepOnLoad;   // DontDestroyOnLoad
        Transform transformComponent;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] componentTypes)
        {
            base.name = name;
            // Every object gets a RectTransform here, unlike Unity, which gives an object a plain
            // Transform unless it is part of the UI.
            transformComponent = new RectTransform();
            transformComponent.Attach(this);
            components.Add(transformComponent);
            Lifecycle.RegisterObject(this);
            foreach (Type t in componentTypes)
                AddComponent(t);
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is accepted here, unlike Unity, which logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        // Active along the whole parent chain (assets included).
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = transformComponent; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag)
                        return false;
                }
                return true;
            }
        }

        internal bool IsAssetObject
        {
            get { return transformComponent.root.gameObject.isAsset; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && ActiveChain && !IsAssetObject; }
        }

        [Obsolete("Use activeSelf / activeInHierarchy")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            activeSelfFlag = value;
            Lifecycle.Refresh(this);
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return transformComponent;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && GetComponent(t) == null)
                        AddComponent(t);
                }
            }
            return AddComponentRaw(componentType);
        }

        internal Component AddComponentRaw(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            Lifecycle.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentsInChildren(type, false).FirstOrDefault();
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(this, includeInactive, results);
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren<Component>(includeInactive).Where(type.IsInstanceOfType).ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.ActiveChain)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray())
                CollectInChildren(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentsInParent<T>(false).FirstOrDefault();
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        }

        public Component GetComponentInParent(Type type)
        {
            return GetComponentsInParent<Component>(false).FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.ActiveChain)
                    found.AddRange(t.gameObject.GetComponents<T>());
            }
            return found.ToArray();
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (GameObject go in new[] { this }.Concat(transform.Descendants().Select(t => t.gameObject)).ToArray())
                any |= go.Deliver(methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        // Calls methodName (any visibility, no parameter or one) on every MonoBehaviour of this active object.
        bool Deliver(string methodName, object value)
        {
            if (!activeInHierarchy)
                return false;
            bool any = false;
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                MethodInfo m = Lifecycle.FindMessage(mb.GetType(), methodName, value);
                if (m == null)
                    continue;
                any = true;
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                Lifecycle.Call(mb, m, args);
            }
            return any;
        }

        // ---- static finders ----

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            if (rooted)
                parts = parts.Skip(1).ToArray();
            foreach (GameObject go in Lifecycle.LiveSceneObjects())
            {
                if (go.activeInHierarchy && MatchesPath(go.transform, parts, rooted))
                    return go;
            }
            return null;
        }

        static bool MatchesPath(Transform t, string[] parts, bool rooted)
        {
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != parts[i])
                    return false;
                t = t.parent;
            }
            return !rooted || t == null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
