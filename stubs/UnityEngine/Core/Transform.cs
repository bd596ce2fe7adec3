// Stand-in for UnityEngine's Transform (engine not available here): parent/children with sibling order, Find,
// and position/rotation/scale as stored local values (world position = parent's + local, translation only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NotCopied] internal Transform parentTransform;
        [NotCopied] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// A plain stored flag that changes to position, rotation or scale never set, unlike Unity,
        /// where any such change sets it true.
        /// </summary>
        public bool hasChanged { get; set; }

        // ---- hierarchy ----

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                    t = t.parentTransform;
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform || destroyed)
                return;
            for (Transform t = p; t != null; t = t.parentTransform)
            {
                if (t == this)
                {
                    Debug.LogError("Cannot make " + name + " a child of its own descendant " + p.name);
                    return;
                }
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Lifecycle.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null)
                p.children.Add(this);
            else
                Lifecycle.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                if (ps.x != 0 && ps.y != 0 && ps.z != 0)
                    localScale = new Vector3(worldScale.x / ps.x, worldScale.y / ps.y, worldScale.z / ps.z);
            }
            Lifecycle.Refresh(gameObject);
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public int GetSiblingIndex()
        {
            if (parentTransform != null)
                return parentTransform.children.IndexOf(this);
            return Lifecycle.roots.IndexOf(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform != null)
                Move(parentTransform.children, this, index);
            else
                Move(Lifecycle.roots, gameObject, index);
        }

        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), item);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.SetParent(null, true);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (t == p)
                    return true;
            }
            return false;
        }

        // Direct child by name, or a path "a/b/c" below this transform; inactive children included.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
                if (t == null)
                    return null;
            }
            return t;
        }

        [Obsolete("Use Find")]
        public Transform FindChild(string n)
        {
            return Find(n);
        }

        internal IEnumerable<Transform> Descendants()
        {
            foreach (Transform c in children.ToArray())
            {
                yield return c;
                foreach (Transform d in c.Descendants())
                    yield return d;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        // ---- world values ----

        public Vector3 position
        {
            // Adds translations only and ignores the parent's rotation and scale, unlike Unity,
            // whose world position applies both to localPosition.
            get { return parentTransform != null ? parentTransform.position + localPosition : localPosition; }
            set { localPosition = parentTransform != null ? value - parentTransform.position : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
            set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScale) : localScale; }
        }
    }

    // Marks engine-internal fields that Instantiate must not copy.
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NotCopiedAttribute : Attribute
    {
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }
    }
}
