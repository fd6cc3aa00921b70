// Small working replacement of the NGUI widgets (not NGUI's code), written from the game's callers:
// labels, sprites, inputs, toggles, sliders, panels and scroll views keep the values that the game sets
// and reads back; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;
    public Pivot pivot = Pivot.Center;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    /// <summary>
    /// Empty in this base stub, while NGUI's UIWidget snaps the widget to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }

    public void MarkAsChanged()
    {
    }
}

public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    string m_text = "";

    public UIFont font;
    public int fontSize = 20;
    public Overflow overflowMethod;
    public Color effectColor = Color.black;
    public int lineWidth;
    public int lineHeight;
    public int maxLineCount;
    public Vector2 relativeSize = Vector2.one;

    // NGUI lays the text out again here; the stand-in keeps no layout.
    public void Update()
    {
    }

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }

    // The text as it shows: without NGUI's [rrggbb] and [-] colour marks.
    public string processedText
    {
        get
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string t = m_text;
            for (int i = 0; i < t.Length; i++)
            {
                if (t[i] == '[')
                {
                    int end = t.IndexOf(']', i);
                    if (end > i && IsMark(t.Substring(i + 1, end - i - 1)))
                    {
                        i = end;
                        continue;
                    }
                }
                sb.Append(t[i]);
            }
            return sb.ToString();
        }
    }

    static bool IsMark(string s)
    {
        if (s == "-")
            return true;
        if (s.Length != 6)
            return false;
        foreach (char c in s)
            if (!System.Uri.IsHexDigit(c))
                return false;
        return true;
    }
}

public class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width = 100;
    public int height = 100;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    // An atlas of the stand-in holds every sprite that is asked of it, at a plain size.
    public UISpriteData GetSprite(string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
            return null;
        // NGUI's atlas gives null for an unknown name, but this stub adds the name with the
        // default size of 100 by 100.
        UISpriteData d = spriteList.Find(s => s.name == spriteName);
        if (d == null)
        {
            d = new UISpriteData { name = spriteName };
            spriteList.Add(d);
        }
        return d;
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced
    }

    public Type type;
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;

    public UISpriteData GetAtlasSprite()
    {
        return atlas == null ? null : atlas.GetSprite(spriteName);
    }

    public override void MakePixelPerfect()
    {
        UISpriteData d = GetAtlasSprite();
        if (d != null)
        {
            width = d.width;
            height = d.height;
        }
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string mValue = "";
    public UILabel label;
    public string defaultText = "";
    public int characterLimit;

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label == null)
                label = transform.Find("Label").GetComponent<UILabel>();
            label.text = mValue;
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    bool m_value;
    public int group;
    public bool startsChecked;
    public UIWidget activeSprite;
    public UIWidget checkSprite;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return m_value; }
        set { Set(value); }
    }

    public bool isChecked
    {
        get { return m_value; }
        set { Set(value); }
    }

    // Checking a toggle of a group unchecks the others of that group under the same root.
    public void Set(bool state)
    {
        if (m_value == state)
            return;
        m_value = state;
        if (state && group != 0)
            foreach (UIToggle t in transform.root.gameObject.GetComponentsInChildren<UIToggle>(true))
                if (t != this && t.group == group)
                    t.Set(false);
        if (activeSprite != null)
            activeSprite.alpha = state ? 1f : 0f;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }

    void OnClick()
    {
        if (enabled)
            Set(group != 0 ? true : !m_value);
    }
}

public class UIProgressBar : UIWidget
{
    float m_value = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return m_value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == m_value)
                return;
            m_value = v;
            EventDelegate.Execute(onChange);
        }
    }

    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

public class UISlider : UIProgressBar
{
}

// A slider whose bar moves to the value it is given.
public class UISliderAnim : UISlider
{
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public Color defaultColor = Color.white;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public string value;
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        AlphaClip,
        SoftClip
    }
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
    public int depth;
    public int sortingOrder;
    public UIDrawCall.Clipping clipping;
    public Vector4 clipRange;
    public Vector2 clipOffset;

    public void SetRect(float x, float y, float width, float height)
    {
        clipRange = new Vector4(x, y, width, height);
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
        // This stub only moves the scroll view to its parent's origin, while NGUI moves the
        // content back to its start from the content's bounds.
        transform.localPosition = Vector3.zero;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView draggablePanel;
    public UIScrollView scrollView;
}

public class UIDraggableCamera : MonoBehaviour
{
    public Vector3 startPos;

    public void Drag(GameObject go, Vector2 delta)
    {
        transform.localPosition -= new Vector3(delta.x, delta.y, 0);
    }
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIRoot : MonoBehaviour
{
}
