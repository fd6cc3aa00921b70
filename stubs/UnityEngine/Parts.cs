// Stand-in for the Unity engine (not Unity's code): animation, sound, camera, colliders, renderers and
// physics, written from the game's callers. Nothing is drawn or heard; what a script reads back is kept
// (an animation is over as soon as it is played, a playing clip's name and isPlaying can be read), and a
// clip's events are sent to the object's scripts at their times (the clips are listed in
// src/Assets/Animation/clips.txt, as there are no .anim assets).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float normalizedTime;
        public float length = 1f;
        public WrapMode wrapMode;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public WrapMode wrapMode;
        public bool playAutomatically = true;
        public string lastPlayed;

        /// <summary>
        /// An unknown name creates and stores a new state here, so the result is never null. Unity
        /// returns null for a clip the Animation does not have.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s))
                    states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }

        public bool isPlaying { get { return false; } }

        public bool IsPlaying(string name)
        {
            return false;
        }

        /// <summary>
        /// Unity plays the default clip. This overload neither records a clip nor starts any clip
        /// events.
        /// </summary>
        public bool Play()
        {
            return true;
        }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            ClipEvents.Start(this, animation);
            return true;
        }

        /// <summary>
        /// Nothing is blended. Unity fades between clips, but here this acts like Play(animation)
        /// apart from returning nothing.
        /// </summary>
        public void CrossFade(string animation)
        {
            lastPlayed = animation;
            ClipEvents.Start(this, animation);
        }

        public void Stop()
        {
            ClipEvents.Cancel(this, null);
        }

        public void Stop(string name)
        {
            ClipEvents.Cancel(this, name);
        }
    }

    // The events of the game's clips, read from src/Assets/Animation/clips.txt: one clip a line,
    // "<clip> <function>@<seconds> ...". Playing a clip (again) starts its events over; at each event's
    // time the function is sent to the scripts of the animation's object, if it is still active.
    internal static class ClipEvents
    {
        class Pending
        {
            public Animation owner;
            public string clip;
            public string function;
            public float at;
        }

        static Dictionary<string, List<KeyValuePair<float, string>>> s_clips;
        static readonly List<Pending> s_pending = new List<Pending>();

        static Dictionary<string, List<KeyValuePair<float, string>>> Clips
        {
            get
            {
                if (s_clips != null)
                    return s_clips;
                s_clips = new Dictionary<string, List<KeyValuePair<float, string>>>();
                string file = Application.dataPath + "/Animation/clips.txt";
                if (!System.IO.File.Exists(file))
                    return s_clips;
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 2 || parts[0].StartsWith("#"))
                        continue;
                    List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
                    for (int i = 1; i < parts.Length; i++)
                    {
                        int at = parts[i].IndexOf('@');
                        events.Add(new KeyValuePair<float, string>(float.Parse(parts[i].Substring(at + 1), System.Globalization.CultureInfo.InvariantCulture), parts[i].Substring(0, at)));
                    }
                    s_clips[parts[0]] = events;
                }
                return s_clips;
            }
        }

        internal static void Start(Animation owner, string clip)
        {
            Cancel(owner, null);
            List<KeyValuePair<float, string>> events;
            if (clip == null || !Clips.TryGetValue(clip, out events))
                return;
            foreach (KeyValuePair<float, string> e in events)
                s_pending.Add(new Pending { owner = owner, clip = clip, function = e.Value, at = Time.time + e.Key });
        }

        internal static void Cancel(Animation owner, string clip)
        {
            s_pending.RemoveAll(p => ReferenceEquals(p.owner, owner) && (clip == null || p.clip == clip));
        }

        // Called each frame by the engine loop.
        internal static void Fire()
        {
            foreach (Pending p in s_pending.ToArray())
            {
                if (p.at > Time.time || !s_pending.Remove(p))
                    continue;
                GameObject go = p.owner.alive ? p.owner.gameObject : null;
                if (go != null && go.alive && go.activeInHierarchy)
                    go.SendMessage(p.function, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string lastPlayed;

        public void Play(string stateName)
        {
            lastPlayed = stateName;
        }

        /// <summary>
        /// The layer is ignored; only the state name is kept.
        /// </summary>
        public void Play(string stateName, int layer)
        {
            lastPlayed = stateName;
        }

        /// <summary>
        /// Empty body: parameters are not stored. In Unity they drive the controller's transitions.
        /// </summary>
        public void SetBool(string name, bool value)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = 0;
            outTangent = 0;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode preWrapMode;
        public WrapMode postWrapMode;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public int length { get { return keys.Length; } }

        public Keyframe this[int index] { get { return keys[index]; } }

        // Straight lines between the keys, held at both ends.
        public float Evaluate(float time)
        {
            // The tangents and the pre and post wrap modes are never read, so times outside the
            // keys are always held. Unity curves are cubic through the tangents and can loop or
            // ping-pong past the ends.
            if (keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float t = b.time == a.time ? 1f : (time - a.time) / (b.time - a.time);
                    return a.value + (b.value - a.value) * t;
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class AudioSource : Behaviour
    {
        bool m_playing;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public bool mute;

        // A looping clip plays until stopped; a single one is over at once.
        public bool isPlaying { get { return m_playing && loop && !mute; } }

        public void Play()
        {
            m_playing = clip != null;
        }

        /// <summary>
        /// Empty body. Unlike Unity, nothing is played and isPlaying is unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip c)
        {
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void Pause()
        {
            m_playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1f;
        public float fieldOfView = 60f;
        public float depth;

        /// <summary>
        /// Unity returns null when no enabled camera is tagged MainCamera. Here the first active
        /// Camera of any tag is used instead, and if there is none a new tagged camera object is
        /// created.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.AllObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        return go.GetComponent<Camera>();
                foreach (GameObject go in EngineLoop.AllObjects())
                {
                    Camera c = go.GetExisting(typeof(Camera)) as Camera;
                    if (c != null && go.activeInHierarchy)
                        return c;
                }
                GameObject cam = new GameObject("Main Camera");
                cam.tag = "MainCamera";
                return cam.AddComponent<Camera>();
            }
        }

        public static Camera mainCamera { get { return main; } }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(p), Vector3.forward);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        }

        /// <summary>
        /// The orthographic, fieldOfView and rotation settings are ignored, so the mapping is
        /// always an unrotated orthographic one. Unity projects through a perspective frustum for a
        /// non-orthographic camera.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            return transform.position + new Vector3((p.x * 2 - 1) * orthographicSize * aspect, (p.y * 2 - 1) * orthographicSize, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 d = p - transform.position;
            return new Vector3((d.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (d.y / orthographicSize + 1) / 2 * Screen.height, d.z);
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;

        /// <summary>
        /// The box is the transform's position and lossy scale, as if every mesh were a unit cube.
        /// Unity takes the bounds from the mesh itself.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public int fontSize;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    // There are no physics bodies: a ray hits nothing.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            return new RaycastHit[0];
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            return new RaycastHit[0];
        }
    }
}
