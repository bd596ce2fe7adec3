// Stand-in for the Unity engine's Instantiate (engine not available here): clones a GameObject hierarchy with its
// components' field values; references into the source hierarchy are remapped to the clone, as Unity's
// serializer does. Readonly fields, delegates and dictionaries/sets (which Unity does not serialize) keep the
// values the clone's constructor gave them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly object Keep = new object();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> placement)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map.ToArray())
            {
                if (pair.Key is Component c)
                    CopyFields(c, pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            if (parent != null)
                clone.transform.SetParent(parent, worldSpace);
            else
            {
                clone.transform.position = source.transform.position;
                clone.transform.rotation = source.transform.rotation;
            }
            if (placement != null)
            {
                clone.transform.position = placement.Item1;
                clone.transform.rotation = placement.Item2;
            }
            clone.activeSelfFlag = source.activeSelfFlag;
            Lifecycle.Refresh(clone);
            return (Object)map[original];
        }

        // Creates the objects and components (inactive root, so no Awake yet) and records source -> clone.
        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelfFlag = false;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c.destroyed)
                    continue;
                map[c] = c is Transform ? go.transform : go.AddComponentRaw(c.GetType());
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                if (child.destroyed)
                    continue;
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.activeSelfFlag = child.gameObject.activeSelfFlag;
                Lifecycle.roots.Remove(childClone);
                childClone.transform.parentTransform = go.transform;
                go.transform.children.Add(childClone.transform);
            }
            return go;
        }

        // Instance fields to copy: all of them (private and inherited too) but the engine's own bookkeeping.
        static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (!fieldCache.TryGetValue(type, out fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                    && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Private fields are copied here even without [SerializeField], unlike
                        // Unity, whose Instantiate copies only serialized fields and leaves the
                        // others at the values the clone's field initializers give.
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NotCopiedAttribute), false))
                            list.Add(f);
                    }
                }
                fields = list.ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            if (source is Behaviour sb)
                ((Behaviour)target).enabledFlag = sb.enabledFlag;
            foreach (FieldInfo f in FieldsOf(source.GetType()))
            {
                object v = CopyValue(f.GetValue(source), map);
                if (v != Keep)
                    f.SetValue(target, v);
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            object mapped;
            if (map.TryGetValue(v, out mapped))
                return mapped;
            Type type = v.GetType();
            if (v is Object || v is string || type.IsValueType)
                return v;
            if (v is Delegate)
                return Keep;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Element(CopyValue(a.GetValue(i), map), a.GetValue(i)), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                    copy.Add(Element(CopyValue(item, map), item));
                return copy;
            }
            if (v is IEnumerable && type.Namespace != null && type.Namespace.StartsWith("System"))
                return Keep;
            if (IsDeepCopied(type))
            {
                // Constructed (so readonly and unserialized fields start fresh), then the fields copied.
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                map[v] = copy;
                foreach (FieldInfo f in FieldsOf(type))
                {
                    object fv = CopyValue(f.GetValue(v), map);
                    if (fv != Keep)
                        f.SetValue(copy, fv);
                }
                return copy;
            }
            // An object of a class that is neither [Serializable] nor an engine type is shared
            // between source and clone here, unlike Unity, which does not serialize such a field,
            // so the clone keeps its own initial value.
            return v;
        }

        static object Element(object copied, object original)
        {
            return copied == Keep ? original : copied;
        }

        // Values Unity's serializer copies into the clone: [Serializable] classes of the game and the engine's own
        // plain classes (UnityEvent and such).
        static bool IsDeepCopied(Type type)
        {
            if (type.Namespace != null && type.Namespace.StartsWith("System"))
                return false;
            return type.IsDefined(typeof(SerializableAttribute), false) || Engine.IsEngineType(type);
        }
    }
}
