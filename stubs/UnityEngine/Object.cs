// Stand-in for the Unity engine (not Unity's code): the object model that the game's scripts call,
// written from their callers. No rendering; objects, components and frames only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;
        internal bool m_pendingDestroy;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        internal bool alive
        {
            get { return !m_destroyed; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// Unlike Unity's engine-assigned instance id, this is the default object hash code, so two
        /// live objects are not guaranteed distinct ids.
        /// </summary>
        public int GetInstanceID()
        {
            return GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            if (t <= 0f)
            {
                obj.m_pendingDestroy = true;
                EngineLoop.pendingDestroy.Add(obj);
            }
            else
                EngineLoop.delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            m_destroyed = true;
        }

        /// <summary>
        /// The body is empty, so this does nothing in the stub. Unity keeps the object alive across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, Vector3.zero, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, true);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null)
                go = comp.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same
            // instance, not a copy. Unity clones other objects such as materials too.
            if (go == null)
                return original;
            GameObject copy = go.CloneTree(null);
            // Only the position is applied and the rotation argument is dropped. Unity sets both
            // on the copy.
            if (place)
                copy.transform.position = position;
            copy.Register();
            if (comp != null)
                return copy.GetComponent(comp.GetType());
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                Component c = go.GetExisting(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in EngineLoop.AllObjects())
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        list.Add(c);
            return list.ToArray();
        }

        static bool s_scriptsLoaded;

        // Scripts are found by name in the loaded assemblies and in the others beside the program, as the
        // engine loads every script assembly of a game.
        internal static Type FindType(string typeName)
        {
            Type found = SearchType(typeName);
            if (found != null || s_scriptsLoaded)
                return found;
            s_scriptsLoaded = true;
            HashSet<string> loaded = new HashSet<string>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                loaded.Add(asm.GetName().Name);
            foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                if (loaded.Contains(System.IO.Path.GetFileNameWithoutExtension(dll)))
                    continue;
                try { Assembly.LoadFrom(dll); }
                catch (Exception) { }
            }
            return SearchType(typeName);
        }

        static Type SearchType(string typeName)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(typeName, false);
                if (t != null)
                    return t;
            }
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == typeName && typeof(Component).IsAssignableFrom(t))
                        return t;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is discarded. Unity adds the named component automatically when this class is
        /// added, but in this stub it has no effect.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menu) { }
    }
}
