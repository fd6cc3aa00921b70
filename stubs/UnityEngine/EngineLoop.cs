// Stand-in for the Unity engine (not Unity's code): the frame loop that the host runs. Each frame
// advances Time by a fixed step, calls Start before a script's first Update, Update, the coroutines
// and Invokes, the animation clips' events, LateUpdate, and destroys what Destroy named at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
        internal static int frameCount;

        // Seconds of game time that one frame advances.
        public const float FrameTime = 0.05f;

        public static void Frame()
        {
            frameCount++;
            Time.Advance(FrameTime);
            WWW.WaitPending();
            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour mb in scripts)
            {
                if (mb.m_started || !Live(mb))
                    continue;
                mb.m_started = true;
                mb.CallWith("Start", null, false);
            }
            foreach (MonoBehaviour mb in scripts)
                if (Live(mb) && mb.m_started)
                    mb.CallWith("Update", null, false);
            foreach (MonoBehaviour mb in ActiveScripts())
                if (Live(mb))
                    mb.RunTimers();
            ClipEvents.Fire();
            foreach (MonoBehaviour mb in ActiveScripts())
                if (Live(mb) && mb.m_started)
                    mb.CallWith("LateUpdate", null, false);
            foreach (KeyValuePair<float, Object> d in delayedDestroy.ToArray())
                if (d.Key <= Time.time)
                {
                    delayedDestroy.Remove(d);
                    Object.Destroy(d.Value);
                }
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list)
                    o.DestroyNow();
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
                Frame();
        }

        // Forgets every object of the scene, so that a new game can start in the same process.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                go.DestroyNow();
            roots.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            GameObject.ForgetAsked();
        }

        static bool Live(MonoBehaviour mb)
        {
            return mb.alive && mb.enabled && mb.gameObject != null && mb.gameObject.alive && mb.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.m_activeSelf)
                return;
            foreach (Component c in go.components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.enabled)
                    list.Add(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, list);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (Transform t in root.transform.AllChildren())
                    yield return t.gameObject;
        }

        // The scene's root objects, for the host and tests.
        public static GameObject[] Roots()
        {
            return roots.ToArray();
        }
    }
}
