// Stand-in for the Unity engine's own part (engine not available here): the control surface the start and the
// tests use instead of scenes and prefabs: scene builders, Resources makers, Build/Prefab/Fill, Frame/Wait.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static string prefsFile;

        // Scene builders by scene name, run by Application.LoadLevel.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        // Asset makers by Resources path; Resources.Load calls a maker once and keeps the asset.
        public static readonly Dictionary<string, Func<Object>> Resources = new Dictionary<string, Func<Object>>();

        // Exceptions thrown by scripts (logged, and the frame goes on, as in Unity).
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // Resources paths that were asked for but not registered.
        public static readonly HashSet<string> MissingResources = new HashSet<string>();

        // Folder that Application.streamingAssetsPath names.
        public static string StreamingAssetsPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "StreamingAssets");

        // File PlayerPrefs live in (null: kept in memory only).
        public static string PrefsFile
        {
            get { return prefsFile; }
            set
            {
                prefsFile = value;
                PlayerPrefs.Unload();
            }
        }

        // Seconds a frame waits, at most, for the downloads (WWW) started before it.
        public static float DownloadTimeout { get; set; } = 10f;

        // Set by Application.Quit.
        public static bool QuitRequested { get; internal set; }

        // Live scene root objects (not assets, not destroyed), in order.
        public static IEnumerable<GameObject> SceneRoots
        {
            get { return Lifecycle.roots.Where(g => !g.destroyed && !g.isAsset).ToArray(); }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        // ---- building objects ----

        // A scene object named `name` carrying T: T is added while the object is inactive, its null serialized
        // references get placeholders (Fill), setup runs, then the object turns active (Awake, OnEnable).
        public static T Build<T>(string name, Action<T> setup = null) where T : Component
        {
            var go = new GameObject(name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            foreach (Component part in go.GetComponents<Component>())
                Fill(part);
            setup?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        // The same as Build, but the object is an asset (a prefab): outside the scene, for Instantiate.
        public static GameObject Prefab<T>(string name, Action<T> setup = null) where T : Component
        {
            var go = new GameObject(name);
            go.isAsset = true;
            T c = go.AddComponent<T>();
            foreach (Component part in go.GetComponents<Component>())
                Fill(part);
            setup?.Invoke(c);
            return go;
        }

        // A blank prefab (art with no script).
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        // Makes a GameObject an asset (taken out of the scene).
        public static GameObject MakeAsset(GameObject go)
        {
            Lifecycle.MakeAsset(go);
            return go;
        }

        // Gives every null serialized field of c (public or [SerializeField]) of an engine object type a blank
        // placeholder: a child object named after the field (carrying the component, itself filled down to depth),
        // or a blank asset. Null arrays and lists become empty, null strings "", null [Serializable] objects new
        // (at any depth, as Unity's deserializer does).
        public static void Fill(Component c, int depth = 2)
        {
            if (c == null)
                return;
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(c) != null)
                        continue;
                    object value = Placeholder(c, f.Name, f.FieldType, depth, 0);
                    if (value != null)
                        f.SetValue(c, value);
                }
            }
        }

        internal static bool IsEngineType(Type t)
        {
            return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine."));
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static object Placeholder(Component owner, string name, Type type, int depth, int nesting)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (depth <= 0 && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                return null;
            if (type == typeof(GameObject))
                return Child(owner, name);
            if (typeof(Transform).IsAssignableFrom(type))
                return Child(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.IsInterface || type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component))
                    return null;
                GameObject child = Child(owner, name);
                Component comp = child.GetComponent(type) ?? child.AddComponent(type);
                foreach (Component other in child.GetComponents<Component>())
                    Fill(other, depth - 1);
                return comp;
            }
            if (typeof(Object).IsAssignableFrom(type))
                return BlankAsset(type, name);
            if (nesting < 3 && type.IsClass && !type.IsAbstract && (type.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(type))
                && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null
                && (type.Namespace == null || !type.Namespace.StartsWith("System")))
            {
                object o = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (IsSerialized(f) && f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
                    {
                        object v = Placeholder(owner, f.Name, f.FieldType, depth, nesting + 1);
                        if (v != null)
                            f.SetValue(o, v);
                    }
                }
                return o;
            }
            return null;
        }

        static GameObject Child(Component owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        internal static Object BlankAsset(Type type, string name)
        {
            if (type == typeof(Texture))
                type = typeof(Texture2D);
            if (type.IsAbstract || type == typeof(Object))
                return null;
            Object o;
            if (type == typeof(Sprite))
                o = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D))
                o = new Texture2D(2, 2);
            else
                o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // ---- running ----

        // One frame: downloads first, then Start, Update, due coroutines and Invokes, LateUpdate,
        // end-of-frame coroutines, Destroy, and a pending LoadLevel. The clock moves by dt at the frame's start.
        public static void Frame(float dt = 1f / 30)
        {
            if (Lifecycle.inFrame)
                throw new InvalidOperationException("Engine.Frame called from inside a frame");
            WWW.WaitForPending(DownloadTimeout);
            Lifecycle.inFrame = true;
            try
            {
                Clock.Advance(dt);
                Input.BeginFrame();
                Lifecycle.RunStarts();
                Lifecycle.RunUpdates("Update");
                Lifecycle.RunDelayedDestroys();
                Scheduler.RunDue();
                Lifecycle.RunUpdates("LateUpdate");
                Scheduler.RunEndOfFrame();
                Lifecycle.DestroyPending();
            }
            finally
            {
                Lifecycle.inFrame = false;
            }
            Lifecycle.RunPendingLoads();
        }

        // Runs frames until `seconds` of (unscaled) simulated time have passed.
        public static void Wait(float seconds, float dt = 1f / 30)
        {
            double end = Clock.unscaledTime + seconds - 1e-6;
            do
            {
                Frame(dt);
            }
            while (Clock.unscaledTime < end);
        }

        // Clears everything for a fresh test: all objects (DontDestroyOnLoad and assets too), scenes,
        // Resources, coroutines, Invokes, downloads. The clock keeps running.
        public static void Reset()
        {
            Lifecycle.Reset();
            Scheduler.Reset();
            WWW.ForgetPending();
            Scenes.Clear();
            Resources.Clear();
            UnityEngine.Resources.ClearCache();
            MissingResources.Clear();
            Exceptions.Clear();
            QuitRequested = false;
            Application.OpenedURLs.Clear();
            Time.timeScale = 1f;
            Random.InitState(1);
        }

        // A key press (KeyCode.Escape is the phone's Back button) that Input reports during the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.QueueKey(key);
        }

        // Where Input.mousePosition says the pointer is.
        public static Vector3 MousePosition
        {
            get { return Input.pointer; }
            set { Input.pointer = value; }
        }

        // Sends OnApplicationPause / OnApplicationFocus / OnApplicationQuit... to every enabled script.
        public static void Broadcast(string message, object argument = null)
        {
            foreach (GameObject go in Lifecycle.LiveSceneObjects().ToArray())
                go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
