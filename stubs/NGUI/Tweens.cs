// Small working replacement of NGUI's tweens and of iTween (not their code), written from the game's
// callers. A tween runs over the frames its duration asks, reaches its end value, and then calls its
// finish callback (NGUI) or its oncomplete method (iTween), since game logic hangs on those callbacks.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    float m_factor;
    bool m_forward = true;

    public float duration = 1f;
    /// <summary>
    /// The delay is never read in this stub, so a tween starts at once, unlike NGUI, which waits
    /// out the delay before the tween begins.
    /// </summary>
    public float delay;
    public string callWhenFinished;
    public GameObject eventReceiver;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public float tweenFactor
    {
        get { return m_factor; }
        set { m_factor = Mathf.Clamp01(value); Apply(m_factor); }
    }

    protected abstract void Apply(float factor);

    public void Play(bool forward)
    {
        m_forward = forward;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Reset()
    {
        ResetToBeginning();
    }

    public void ResetToBeginning()
    {
        m_factor = m_forward ? 0f : 1f;
        Apply(m_factor);
    }

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        m_factor = Mathf.Clamp01(m_factor + (m_forward ? step : -step));
        Apply(m_factor);
        if ((m_forward && m_factor >= 1f) || (!m_forward && m_factor <= 0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (!string.IsNullOrEmpty(callWhenFinished))
                (eventReceiver != null ? eventReceiver : gameObject).SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    // A tween that no prefab set up stays where its object stands.
    void Awake()
    {
        from = to = transform.localPosition;
    }

    protected override void Apply(float f)
    {
        transform.localPosition = from + (to - from) * f;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(float f)
    {
        transform.localScale = from + (to - from) * f;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;

    protected override void Apply(float f)
    {
        value = from + (to - from) * f;
        // Only the first UIWidget on the object takes the alpha here, and a UIPanel's alpha is
        // left as it is, unlike NGUI's TweenAlpha, which also fades a panel.
        UIWidget w = gameObject.GetComponents<UIWidget>().Length > 0 ? gameObject.GetComponents<UIWidget>()[0] : null;
        if (w != null)
            w.alpha = value;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Apply(float f)
    {
        UIWidget[] w = gameObject.GetComponents<UIWidget>();
        if (w.Length > 0)
            w[0].color = Color.Lerp(from, to, f);
    }
}

// Moves an object to its target over a few frames, then stops.
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public bool worldSpace;
    public float strength = 10f;

    void Update()
    {
        Vector3 now = worldSpace ? transform.position : transform.localPosition;
        Vector3 next = Vector3.Lerp(now, target, Mathf.Clamp01(strength * Time.deltaTime));
        if ((next - target).sqrMagnitude < 0.01f)
        {
            next = target;
            enabled = false;
        }
        if (worldSpace)
            transform.position = next;
        else
            transform.localPosition = next;
    }
}

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        spring,
        easeInQuad,
        easeOutQuad,
        easeInOutQuad,
        easeInSine,
        easeOutSine,
        easeInOutSine,
        easeOutBack,
        easeInBack,
        easeOutBounce,
        punch
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    enum Kind
    {
        Position,
        Scale,
        Rotation
    }

    Kind kind;
    Vector3 start;
    Vector3 end;
    bool local;
    float time = 1f;
    float delay;
    float elapsed;
    Hashtable args;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[((string)args[i]).ToLower()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Position, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Position, true); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotation, false); }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>())
            Destroy(t);
    }

    static float Number(object o)
    {
        return System.Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args)
            a[((string)e.Key).ToLower()] = e.Value;
        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = a;
        t.local = a.ContainsKey("islocal") && (bool)a["islocal"];
        if (a.ContainsKey("time"))
            t.time = Number(a["time"]);
        if (a.ContainsKey("delay"))
            t.delay = Number(a["delay"]);
        Vector3 now = t.Read();
        Vector3 other = now;
        string whole = kind == Kind.Position ? "position" : kind == Kind.Scale ? "scale" : "rotation";
        if (a.ContainsKey(whole))
        {
            object v = a[whole];
            other = v is Transform ? ((Transform)v).position : (Vector3)v;
        }
        if (a.ContainsKey("x")) other.x = Number(a["x"]);
        if (a.ContainsKey("y")) other.y = Number(a["y"]);
        if (a.ContainsKey("z")) other.z = Number(a["z"]);
        if (from)
        {
            t.start = other;
            t.end = now;
            t.Write(other);
        }
        else
        {
            t.start = now;
            t.end = other;
        }
    }

    Vector3 Read()
    {
        if (kind == Kind.Scale)
            return transform.localScale;
        if (kind == Kind.Rotation)
            return transform.localEulerAngles;
        return local ? transform.localPosition : transform.position;
    }

    void Write(Vector3 v)
    {
        if (kind == Kind.Scale)
            transform.localScale = v;
        else if (kind == Kind.Rotation)
            transform.localEulerAngles = v;
        else if (local)
            transform.localPosition = v;
        else
            transform.position = v;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        float f = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        // Every tween here moves linearly and ignores easetype and looptype, unlike iTween, which
        // eases (easeOutExpo when none is given) and can loop or ping-pong.
        Write(start + (end - start) * f);
        if (f < 1f)
            return;
        Destroy(this);
        enabled = false;
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }
}

// An iTween set up on an object under a name; playing it runs its tween.
public class iTweenEvent : MonoBehaviour
{
    public string tweenName = "";
    public Hashtable values = new Hashtable();

    public static iTweenEvent GetEvent(GameObject obj, string name)
    {
        foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
            if (e.tweenName == name)
                return e;
        // When no event carries the name, this stub adds a new empty one, where iTweenEvent adds
        // none.
        iTweenEvent added = obj.AddComponent<iTweenEvent>();
        added.tweenName = name;
        return added;
    }

    public void Play()
    {
        // This stub always runs a move with the stored values, unlike iTweenEvent, which runs the
        // kind of tween (scale, rotate and so on) it was set up with.
        iTween.MoveTo(gameObject, values);
    }

    public void Stop()
    {
        iTween.Stop(gameObject);
    }
}
