// Stand-in for the Unity engine (not Unity's code): the Transform hierarchy, with positions and scales
// as plain values. A child path that Find/FindChild names is created the first time it is asked of an
// object, as if the prefab held it; once removed or destroyed, later look-ups find it gone.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        readonly HashSet<string> asked = new HashSet<string>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            localRotation = other.localRotation;
            foreach (string a in other.asked)
                asked.Add(a);
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position moves
        /// with the new parent; Unity by default changes localPosition to keep the world position.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent))
                return;
            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;
            if (m_parent != null)
                m_parent.children.Remove(this);
            else
                EngineLoop.roots.Remove(go);
            m_parent = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.gameObject.inScene && !go.inScene)
                    go.MarkScene(true);
            }
            else if (go.inScene)
                EngineLoop.roots.Add(go);
            bool nowActive = go.activeInHierarchy;
            if (go.inScene && nowActive)
                go.WakeTree();
            else if (go.inScene && wasActive && !nowActive)
                go.ActivationChanged(false);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                    t = t.m_parent;
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        // A child that the prefab would hold at this index is made the first time the index is asked.
        public Transform GetChild(int index)
        {
            if (index >= children.Count && index >= 0 && asked.Add("#" + index))
                while (children.Count <= index)
                    new GameObject(children.Count.ToString(), false).transform.SetParent(this);
            return children[index];
        }

        public void DetachChildren()
        {
            foreach (Transform c in children.ToArray())
                c.SetParent(null);
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
                if (ReferenceEquals(t, p))
                    return true;
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal IEnumerable<Transform> AllChildren()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform d in c.AllChildren())
                    yield return d;
        }

        internal Transform FindExisting(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part && !c.gameObject.m_pendingDestroy && c.gameObject.alive)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform Find(string path)
        {
            if (path == null)
                return null;
            Transform found = FindExisting(path);
            if (found != null || !asked.Add(path))
                return found;
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = t.FindExisting(part);
                if (next == null)
                {
                    GameObject child = new GameObject(part, false);
                    child.transform.SetParent(t);
                    next = child.transform;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        /// <summary>
        /// The world position applies the parents' positions and scales but not their rotations,
        /// unlike Unity; TransformPoint and InverseTransformPoint work the same way.
        /// </summary>
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
            set
            {
                if (m_parent == null)
                    localPosition = value;
                else
                {
                    Vector3 s = m_parent.lossyScale;
                    Vector3 d = value - m_parent.position;
                    localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
                }
            }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        /// <summary>
        /// Rotation is the same as localRotation, with the parents' rotations left out, just as
        /// eulerAngles is the same as localEulerAngles; in Unity both are world values.
        /// </summary>
        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return localEulerAngles; }
            set { localEulerAngles = value; }
        }

        /// <summary>
        /// These are fixed world axes that do not turn with the rotation, unlike Unity.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }
        public Vector3 forward { get { return Vector3.forward; } }

        public void Translate(Vector3 delta)
        {
            localPosition += delta;
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }

        public void Rotate(Vector3 euler)
        {
            localEulerAngles = localEulerAngles + euler;
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(new Vector3(x, y, z));
        }

        /// <summary>
        /// Both LookAt overloads leave the rotation as it is, whereas Unity turns the transform to
        /// face the target.
        /// </summary>
        public void LookAt(Transform target)
        {
        }

        public void LookAt(Vector3 target)
        {
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
    }
}
