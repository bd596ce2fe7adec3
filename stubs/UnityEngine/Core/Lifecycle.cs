// Stand-in for the Unity engine's object lifecycle (engine not available here): the root list, Awake/OnEnable/
// OnDisable as objects activate, Start/Update/LateUpdate each frame, end-of-frame Destroy, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives each script's messages by reflection: Added and Refresh run Reconcile, which fires
    /// Awake once and then OnEnable or OnDisable as the enabled flag and activeInHierarchy change.
    /// Engine.Frame calls the phase methods in order, and RunStarts repeats up to ten rounds so
    /// that scripts switched on during a Start also start in that frame. Destroys are queued, with
    /// a Clock deadline when delayed, and DestroyPending empties the queue in up to ten rounds,
    /// leaving the rest for the next frame. A level load asked for inside a frame waits for
    /// RunPendingLoads after it; outside a frame it runs at once.
    /// </summary>
    internal static class Lifecycle
    {
        // Every root GameObject (scene objects and assets), in sibling order.
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> delayedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methodCache = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static string pendingLevel;
        static bool loading;
        internal static bool inFrame;

        internal static void RegisterObject(GameObject go)
        {
            roots.Add(go);
        }

        // Live scene objects (not assets, not destroyed), depth first in sibling order.
        internal static IEnumerable<GameObject> LiveSceneObjects()
        {
            foreach (GameObject root in roots.ToArray())
            {
                if (root.destroyed || root.isAsset)
                    continue;
                yield return root;
                foreach (Transform t in root.transform.Descendants())
                {
                    if (!t.destroyed)
                        yield return t.gameObject;
                }
            }
        }

        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            if (go.transform.parent != null)
                go.transform.SetParent(null, false);
            Refresh(go);
        }

        // ---- activation ----

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null)
                return;
            behaviours.Add(mb);
            mb.engineRegistered = true;
            Reconcile(mb);
        }

        internal static void Refresh(Behaviour b)
        {
            if (b is MonoBehaviour mb)
                Reconcile(mb);
        }

        internal static void Refresh(GameObject go)
        {
            var all = new List<MonoBehaviour>();
            all.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (Transform t in go.transform.Descendants())
                all.AddRange(t.gameObject.GetComponents<MonoBehaviour>());
            foreach (MonoBehaviour mb in all)
                Reconcile(mb);
        }

        // Brings one behaviour in line with its object's state: Awake once when first active, then OnEnable /
        // OnDisable as it turns on or off. Coroutines stop when its object goes inactive (as in Unity).
        static void Reconcile(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.engineRegistered)
                return;
            GameObject go = mb.gameObject;
            if (!mb.engineAwoken && go.activeInHierarchy)
            {
                mb.engineAwoken = true;
                CallMessage(mb, "Awake");
            }
            bool on = !mb.destroyed && mb.engineAwoken && mb.enabledFlag && go.activeInHierarchy;
            if (on && !mb.engineOn)
            {
                mb.engineOn = true;
                CallMessage(mb, "OnEnable");
            }
            else if (!on && mb.engineOn)
            {
                mb.engineOn = false;
                CallMessage(mb, "OnDisable");
            }
            if (!go.activeInHierarchy)
                Scheduler.Stop(mb, c => true);
        }

        // ---- messages by name ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            MethodInfo m;
            if (!methodCache.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethodDefinition);
                }
                methodCache[key] = m;
            }
            return m;
        }

        // A method for SendMessage / StartCoroutine(string): by name, taking no parameter or one that fits value.
        internal static MethodInfo FindMessage(Type type, string name, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && !x.IsGenericMethodDefinition).ToArray();
                MethodInfo one = ms.FirstOrDefault(x => x.GetParameters().Length == 1 &&
                    (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)
                    || Widens(value.GetType(), x.GetParameters()[0].ParameterType)));
                MethodInfo none = ms.FirstOrDefault(x => x.GetParameters().Length == 0);
                MethodInfo m = value != null ? one ?? none : none ?? one;
                if (m != null)
                    return m;
            }
            return null;
        }

        // An int passed to a long, float or double parameter (reflection widens it).
        static bool Widens(Type from, Type to)
        {
            return from == typeof(int) && (to == typeof(long) || to == typeof(float) || to == typeof(double));
        }

        internal static object CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            return m == null ? null : Call(mb, m, null);
        }

        // Calls a script method; an exception is logged and reported, as Unity does, and the frame goes on.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Engine.Report(e.InnerException ?? e);
                return null;
            }
        }

        // ---- frame phases ----

        internal static void RunStarts()
        {
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (!mb.engineOn || mb.engineStarted || mb.destroyed)
                        continue;
                    mb.engineStarted = true;
                    any = true;
                    var routine = CallMessage(mb, "Start") as IEnumerator;
                    if (routine != null)
                        Scheduler.Start(mb, routine);
                }
                if (!any)
                    break;
            }
        }

        internal static void RunUpdates(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.engineOn && mb.engineStarted && !mb.destroyed)
                    CallMessage(mb, name);
            }
        }

        internal static void CallOnAll(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.engineOn && !mb.destroyed)
                    CallMessage(mb, name);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
                delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Clock.time + t));
            else if (!pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        internal static void RunDelayedDestroys()
        {
            foreach (var d in delayedDestroy.ToArray())
            {
                if (Clock.Reached(d.Value))
                {
                    delayedDestroy.Remove(d);
                    ScheduleDestroy(d.Key, 0f);
                }
            }
        }

        internal static void DestroyPending()
        {
            for (int round = 0; round < 10 && pendingDestroy.Count > 0; round++)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject> { go };
                tree.AddRange(go.transform.Descendants().Select(t => t.gameObject));
                var scripts = tree.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour mb in scripts)
                    TearDownOnDisable(mb);
                foreach (MonoBehaviour mb in scripts)
                    TearDownOnDestroy(mb);
                Transform p = go.transform.parent;
                if (p != null)
                    p.children.Remove(go.transform);
                else
                    roots.Remove(go);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                        c.destroyed = true;
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    TearDownOnDisable(mb);
                    TearDownOnDestroy(mb);
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void TearDownOnDisable(MonoBehaviour mb)
        {
            if (mb.engineOn)
            {
                mb.engineOn = false;
                CallMessage(mb, "OnDisable");
            }
        }

        static void TearDownOnDestroy(MonoBehaviour mb)
        {
            Scheduler.Stop(mb, c => true);
            Scheduler.CancelInvoke(mb, null);
            if (mb.engineAwoken)
                CallMessage(mb, "OnDestroy");
            mb.destroyed = true;
            behaviours.Remove(mb);
        }

        // ---- scenes ----

        internal static void LoadLevel(string name)
        {
            pendingLevel = name;
            if (!inFrame && !loading)
                RunPendingLoads();
        }

        internal static void RunPendingLoads()
        {
            loading = true;
            try
            {
                while (pendingLevel != null)
                {
                    string name = pendingLevel;
                    pendingLevel = null;
                    Action builder;
                    if (!Engine.Scenes.TryGetValue(name, out builder))
                    {
                        Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                        continue;
                    }
                    foreach (GameObject root in roots.ToArray())
                    {
                        if (!root.isAsset && !root.keepOnLoad && !root.destroyed)
                            DestroyNow(root);
                    }
                    Application.loadedLevelName = name;
                    // Unlike Unity's build index, loadedLevel here is the scene name's position in
                    // the key order of Engine.Scenes.
                    Application.loadedLevel = Engine.Scenes.Keys.ToList().IndexOf(name);
                    try
                    {
                        builder();
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e);
                    }
                }
            }
            finally
            {
                loading = false;
            }
        }

        internal static void Reset()
        {
            // Objects that scripts make in their OnDestroy (a singleton found missing) go too, on the next pass.
            for (int pass = 0; pass < 10 && roots.Count > 0; pass++)
                foreach (GameObject root in roots.ToArray())
                    DestroyNow(root);
            roots.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            pendingLevel = null;
            Application.loadedLevelName = "";
            Application.loadedLevel = -1;
        }
    }
}
