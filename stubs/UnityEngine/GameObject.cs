// Stand-in for the Unity engine (not Unity's code): GameObject, written from the game's callers.
// There are no scene or prefab files, so a path that Find names is created the first time it is
// asked for, and GetComponent adds the component that an object does not hold yet.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool inScene;
        readonly Transform m_transform;
        static readonly HashSet<string> askedRoots = new HashSet<string>();

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            if (scene)
            {
                inScene = true;
                EngineLoop.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.parent)
                    if (!t.gameObject.m_activeSelf)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now && inScene)
                ActivationChanged(now);
        }

        public void SetActiveRecursively(bool value)
        {
            foreach (Transform t in m_transform.AllChildren())
                t.gameObject.m_activeSelf = value;
            SetActive(value);
        }

        internal void ActivationChanged(bool now)
        {
            foreach (Behaviour b in SnapshotBehaviours())
            {
                if (now)
                {
                    b.TryAwake();
                    if (b.enabled)
                        b.Call("OnEnable");
                }
                else
                {
                    if (b.enabled)
                        b.Call("OnDisable");
                    MonoBehaviour mb = b as MonoBehaviour;
                    if (mb != null)
                        mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in m_transform.children.ToArray())
                if (child.gameObject.m_activeSelf)
                    child.gameObject.ActivationChanged(now);
        }

        List<Behaviour> SnapshotBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (Component c in components)
                if (c is Behaviour)
                    list.Add((Behaviour)c);
            return list;
        }

        // Makes an object built outside the scene (a prefab copy) part of it, waking its scripts.
        internal void Register()
        {
            if (inScene)
                return;
            MarkScene(true);
            if (m_transform.parent == null)
                EngineLoop.roots.Add(this);
            if (activeInHierarchy)
                WakeTree();
        }

        internal void MarkScene(bool scene)
        {
            inScene = scene;
            foreach (Transform child in m_transform.children)
                child.gameObject.MarkScene(scene);
        }

        internal void WakeTree()
        {
            if (!m_activeSelf)
                return;
            foreach (Behaviour b in SnapshotBehaviours())
            {
                b.TryAwake();
                if (b.enabled && !b.m_enabledCalled)
                    b.Call("OnEnable");
            }
            foreach (Transform child in m_transform.children.ToArray())
                child.gameObject.WakeTree();
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            bool top = map == null;
            if (top)
                map = new Dictionary<Object, Object>();
            GameObject copy = new GameObject(name, false);
            copy.m_activeSelf = m_activeSelf;
            copy.tag = tag;
            copy.layer = layer;
            map[this] = copy;
            map[m_transform] = copy.m_transform;
            copy.m_transform.CopyFrom(m_transform);
            foreach (Component c in components)
            {
                if (c is Transform)
                    continue;
                Component cc = c.CloneFor(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in m_transform.children)
            {
                if (child.gameObject.m_pendingDestroy || !child.gameObject.alive)
                    continue;
                GameObject cg = child.gameObject.CloneTree(map);
                cg.m_transform.m_parent = copy.m_transform;
                copy.m_transform.children.Add(cg.m_transform);
            }
            if (top)
                copy.RemapTree(map);
            return copy;
        }

        void RemapTree(Dictionary<Object, Object> map)
        {
            foreach (Component c in components)
                if (!(c is Transform))
                    c.Remap(map);
            foreach (Transform child in m_transform.children)
                child.gameObject.RemapTree(map);
        }

        internal override void DestroyNow()
        {
            if (!alive)
                return;
            if (inScene && activeInHierarchy)
                foreach (Behaviour b in SnapshotBehaviours())
                    if (b.enabled && b.m_awoken)
                        b.Call("OnDisable");
            foreach (Transform child in m_transform.children.ToArray())
                child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
            {
                if (inScene && c is Behaviour && ((Behaviour)c).m_awoken)
                    ((Behaviour)c).Call("OnDestroy");
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                    mb.StopAllCoroutines();
                c.m_destroyed = true;
            }
            if (m_transform.parent != null)
                m_transform.parent.children.Remove(m_transform);
            else
                EngineLoop.roots.Remove(this);
            base.DestroyNow();
        }

        internal Component GetExisting(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.alive)
                    return c;
            return null;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            if (c is T)
                return (T)(object)c;
            return default(T);
        }

        /// <summary>
        /// Where no live component of the type is held, a concrete Component type is added and
        /// returned. So this stub gives null only for abstract, interface or non-Component types,
        /// unlike Unity, which returns null whenever the object holds none.
        /// </summary>
        public Component GetComponent(Type type)
        {
            Component c = GetExisting(type);
            if (c != null)
                return c;
            if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
                return null;
            return AddComponent(type);
        }

        public Component GetComponent(string type)
        {
            Type t = FindType(type);
            return t == null ? null : GetComponent(t);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (c is T && c.alive)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && c.alive)
                    list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !m_activeSelf)
                return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in m_transform.children)
                child.gameObject.CollectInChildren(list, includeInactive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(string className)
        {
            Type t = FindType(className);
            if (t == null)
            {
                Debug.LogError("AddComponent: no script named " + className);
                return null;
            }
            return AddComponent(t);
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform))
                return m_transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            components.Add(c);
            // The loop body is empty, so RequireComponent adds nothing here, unlike Unity, which
            // adds each required component that is missing.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
            }
            Behaviour b = c as Behaviour;
            if (b != null && inScene && activeInHierarchy)
            {
                b.TryAwake();
                if (b.enabled && !b.m_enabledCalled)
                    b.Call("OnEnable");
            }
            return c;
        }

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
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.alive)
                    found |= mb.CallWith(methodName, value, true);
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        /// <summary>
        /// The options argument is ignored and no object is required to receive the message, so no
        /// error is ever logged, unlike Unity, which logs one under RequireReceiver when nothing in
        /// the hierarchy receives it.
        /// </summary>
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (Transform t in m_transform.AllChildren())
                if (t.gameObject.activeInHierarchy)
                    t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// As in BroadcastMessage, options is ignored here, so a message without a receiver logs
        /// nothing in this stub, unlike Unity.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = m_transform; t != null; t = t.parent)
                t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// The tag is compared as a plain string, with no check that it is defined, unlike Unity,
        /// which reports an undefined tag as an error.
        /// </summary>
        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        /// <summary>
        /// Only a BoxCollider is looked for, and one is added when missing, unlike Unity, which
        /// returns any Collider or null.
        /// </summary>
        public Collider collider { get { return GetComponent<BoxCollider>(); } }
        /// <summary>
        /// Likewise only a MeshRenderer is looked for and added, where Unity returns any Renderer
        /// or null.
        /// </summary>
        public Renderer renderer { get { return GetComponent<MeshRenderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        /// <summary>
        /// A leading slash is only trimmed, so the first part of the path may match an object at
        /// any depth, not just a root as in Unity. A path that misses once is created at that
        /// point, and a later miss on the same path returns null, while Unity returns null on every
        /// miss.
        /// </summary>
        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            string p = path.TrimStart('/');
            int slash = p.IndexOf('/');
            string head = slash < 0 ? p : p.Substring(0, slash);
            string rest = slash < 0 ? null : p.Substring(slash + 1);
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (go.name != head || !go.activeInHierarchy || go.m_pendingDestroy)
                    continue;
                if (rest == null)
                    return go;
                Transform t = go.m_transform.FindExisting(rest);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            if (!askedRoots.Add(p))
                return null;
            GameObject root = null;
            foreach (GameObject go in EngineLoop.roots)
                if (go.name == head && go.alive && !go.m_pendingDestroy)
                    root = go;
            if (root == null)
                root = new GameObject(head);
            return rest == null ? root : root.m_transform.Find(rest).gameObject;
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.AllObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in EngineLoop.AllObjects())
                if (go.tag == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }

        internal static void ForgetAsked()
        {
            askedRoots.Clear();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
