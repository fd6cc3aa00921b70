// Small working replacement of NGUI's events, layout helpers and NGUITools (not NGUI's code), written
// from the game's callers. The host's "click" reaches a widget through UIEventListener.onClick and
// SendMessage("OnClick"), as NGUI's camera would.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

    public object parameter;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public VoidDelegate onSubmit;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    /// <summary>
    /// This stub has no OnKey handler, so onKey is never called; NGUI's listener calls it on key
    /// events.
    /// </summary>
    public KeyCodeDelegate onKey;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }

    /// <summary>
    /// Returns null when the object has no listener; NGUI's Get adds one in that case.
    /// </summary>
    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>();
    }
}

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (callback != null)
            callback();
        else if (target != null)
            target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate d in list.ToArray())
            d.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        Add(list, callback);
    }
}

// Lays out the active children in rows of cells, sorted by name when asked.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        if (sorted)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z)
                : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}

// Lays out the active children in a column (or in rows of the given number of columns), sorted by name.
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool sorted = true;
    public bool hideInactive = true;
    public bool repositionNow;
    public float cellHeight = 100f;
    public float cellWidth = 100f;

    /// <summary>
    /// Places children on a fixed cellWidth by cellHeight grid plus padding; NGUI's UITable sizes
    /// each cell from its children's widget bounds.
    /// </summary>
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform t in transform)
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        if (sorted)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < list.Count; i++)
        {
            int col = columns > 0 ? i % columns : 0;
            int row = columns > 0 ? i / columns : i;
            list[i].localPosition = new Vector3(col * (cellWidth + padding.x), -row * (cellHeight + padding.y), list[i].localPosition.z);
        }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject("GameObject");
        if (parent != null)
        {
            // Unlike NGUI, this overload keeps the child's world pose when parenting instead of
            // resetting local position, rotation and scale to zero, identity and one.
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        return go;
    }

    // A copy of the prefab under the parent, at the parent's origin, as NGUI adds it.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.layer = parent.layer;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        return AddChild<T>(go);
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISprite sprite = AddWidget<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    public static void SetActiveSelf(GameObject go, bool state)
    {
        SetActive(go, state);
    }

    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    public static bool GetActive(Behaviour mb)
    {
        return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static void Destroy(Object obj)
    {
        // NGUI also unparents a GameObject before destroying it in play mode; here it stays under
        // its parent until Unity destroys it later in the frame.
        if (obj != null)
            Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null)
            Object.DestroyImmediate(obj);
    }

    public static AudioSource PlaySound(AudioClip clip)
    {
        // Plays nothing and returns null; NGUI plays the clip and returns its AudioSource.
        return null;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
        {
            T[] found = t.gameObject.GetComponents<T>();
            if (found.Length > 0)
                return found[0];
        }
        return null;
    }
}
