// Stand-in for the Unity engine (not Unity's code): components, behaviours and scripts' life cycle,
// written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject == null ? null : m_gameObject.name; }
            set { if (m_gameObject != null) m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return m_gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { m_gameObject.BroadcastMessage(methodName, value); }
        public bool CompareTag(string t) { return m_gameObject.CompareTag(t); }

        public Animation animation { get { return m_gameObject.animation; } }
        public AudioSource audio { get { return m_gameObject.audio; } }
        public Collider collider { get { return m_gameObject.collider; } }
        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Camera camera { get { return m_gameObject.camera; } }

        internal override void DestroyNow()
        {
            // Destroying a Transform does nothing here, while Unity refuses it with a logged
            // error.
            if (m_gameObject != null && !(this is Transform))
            {
                Behaviour b = this as Behaviour;
                if (b != null && b.m_awoken && m_gameObject.inScene)
                {
                    if (b.enabled && m_gameObject.activeInHierarchy)
                        b.Call("OnDisable");
                    b.Call("OnDestroy");
                }
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                    mb.StopAllCoroutines();
                m_gameObject.components.Remove(this);
                base.DestroyNow();
            }
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            // MemberwiseClone copies every field, private ones included, and leaves lists, arrays
            // and other reference fields shared with the original. Only the coroutine and invoke
            // lists are renewed. Unity's Instantiate instead gives the copy its own serialized
            // lists and arrays and leaves the fields it does not serialize at their defaults.
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            Component c = (Component)clone.Invoke(this, null);
            c.m_gameObject = owner;
            c.ResetClone();
            return c;
        }

        internal virtual void ResetClone()
        {
        }

        // Points the copy's references into the copied hierarchy, as Instantiate does.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields typed as an Object are remapped, so Objects held in arrays or
                    // lists still point into the original hierarchy, unlike Unity's Instantiate,
                    // which remaps those too.
                    if (!typeof(Object).IsAssignableFrom(f.FieldType))
                        continue;
                    Object v = f.GetValue(this) as Object;
                    Object mapped;
                    if (!ReferenceEquals(v, null) && map.TryGetValue(v, out mapped) && f.FieldType.IsInstanceOfType(mapped))
                        f.SetValue(this, mapped);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enabledCalled;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                if (m_gameObject == null || !m_gameObject.inScene || !m_gameObject.activeInHierarchy || !m_awoken)
                    return;
                Call(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }

        internal override void ResetClone()
        {
            m_awoken = false;
            m_started = false;
            m_enabledCalled = false;
        }

        internal void TryAwake()
        {
            if (m_awoken)
                return;
            m_awoken = true;
            Call("Awake");
        }

        internal void Call(string method)
        {
            if (method == "OnEnable")
                m_enabledCalled = true;
            if (method == "OnDisable")
                m_enabledCalled = false;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
                mb.CallWith(method, null, false);
            else
                Invoker.Call(this, method, null, false);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<InvokeEntry> invokes = new List<InvokeEntry>();

        public bool useGUILayout;

        internal override void ResetClone()
        {
            base.ResetClone();
            coroutines = new List<Coroutine>();
            invokes = new List<InvokeEntry>();
        }

        internal bool CallWith(string method, object arg, bool withArg)
        {
            object result;
            bool found = Invoker.Call(this, method, arg, withArg, out result);
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
                StartCoroutine(routine);
            return found;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(routine, this);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result;
            Invoker.Call(this, methodName, value, value != null, out result);
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
                return null;
            Coroutine c = StartCoroutine(routine);
            c.methodName = methodName;
            return c;
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in coroutines)
                if (c.methodName == methodName)
                    c.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
                if (c.Runs(routine))
                    c.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines)
                c.done = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new InvokeEntry { method = methodName, at = Time.time + time, repeat = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new InvokeEntry { method = methodName, at = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(e => e.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Exists(e => e.method == methodName);
        }

        public bool IsInvoking()
        {
            return invokes.Count > 0;
        }

        internal void RunTimers()
        {
            if (coroutines.Count > 0)
            {
                foreach (Coroutine c in coroutines.ToArray())
                    if (!c.done && c.startFrame < EngineLoop.frameCount)
                        c.Step();
                coroutines.RemoveAll(c => c.done);
            }
            if (invokes.Count > 0)
            {
                foreach (InvokeEntry e in invokes.ToArray())
                {
                    if (e.at > Time.time || !invokes.Contains(e))
                        continue;
                    if (e.repeat > 0f)
                        e.at += e.repeat;
                    else
                        invokes.Remove(e);
                    CallWith(e.method, null, false);
                    if (!alive || m_gameObject == null || !m_gameObject.alive)
                        return;
                }
            }
        }
    }

    internal class InvokeEntry
    {
        public string method;
        public float at;
        public float repeat;
    }

    // Finds and calls a script's message methods (Awake, Update, OnClick, ...) by name, as the engine does.
    internal static class Invoker
    {
        static readonly Dictionary<string, MethodInfo[]> cache = new Dictionary<string, MethodInfo[]>();

        internal static bool Call(Component target, string method, object arg, bool withArg)
        {
            object result;
            return Call(target, method, arg, withArg, out result);
        }

        internal static bool Call(Component target, string method, object arg, bool withArg, out object result)
        {
            result = null;
            MethodInfo[] found = Find(target.GetType(), method);
            if (found.Length == 0)
                return false;
            MethodInfo m = null;
            foreach (MethodInfo mi in found)
            {
                int n = mi.GetParameters().Length;
                if (withArg && n == 1 && (arg == null || mi.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
                    m = mi;
                else if (n == 0 && m == null)
                    m = mi;
            }
            if (m == null)
                m = found[0];
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        static MethodInfo[] Find(Type type, string method)
        {
            string key = type.FullName + ":" + method;
            MethodInfo[] found;
            lock (cache)
            {
                if (cache.TryGetValue(key, out found))
                    return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == method && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod)
                        list.Add(mi);
                if (list.Count > 0)
                    break;
            }
            found = list.ToArray();
            lock (cache)
                cache[key] = found;
            return found;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        readonly MonoBehaviour owner;
        internal string methodName;
        internal bool done;
        internal int startFrame;
        float waitUntil = -1f;
        WWW waitWWW;
        Coroutine waitRoutine;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            stack.Push(routine);
            this.owner = owner;
            startFrame = EngineLoop.frameCount;
        }

        internal bool Runs(IEnumerator routine)
        {
            return stack.Contains(routine);
        }

        internal void Step()
        {
            if (done)
                return;
            if (waitUntil >= 0f && Time.time < waitUntil)
                return;
            if (waitWWW != null && !waitWWW.isDone)
                return;
            if (waitRoutine != null && !waitRoutine.done)
                return;
            waitUntil = -1f;
            waitWWW = null;
            waitRoutine = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    stack.Push((IEnumerator)y);
                    continue;
                }
                if (y is WaitForSeconds)
                    waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is WWW)
                    waitWWW = (WWW)y;
                else if (y is Coroutine)
                    waitRoutine = (Coroutine)y;
                // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate included,
                // resumes at the next frame's step. Unity resumes WaitForEndOfFrame at the end of
                // the same frame and WaitForFixedUpdate after the next physics step.
                return;
            }
            done = true;
        }
    }
}
