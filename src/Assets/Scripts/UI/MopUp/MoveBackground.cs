/*
 * Pans a background transform, plus the required parent and an optional parent1, by the same local
 * offset. The offset is clamped so a 960x640 view stays inside a background whose size is read
 * from localScale in Awake. offset_x and offset_y hold the current position, kept between
 * -moveable and 0. SetCenter jumps to a position, and OnDrag moves step by step from there.
 */
using UnityEngine;

public class MoveBackground : MonoBehaviour {
    private float BGWidth;
    private float BGheight;
    private readonly float ScreenWidth = 960f;
    private readonly float ScreenHeight = 640f;
    private float offset_x;
    private float offset_y;
    private Vector2 moveToCenterPoint = Vector2.zero;
    private Vector2 centerPoint;
    public Transform parent;
    public Transform parent1;
    private float bound_y;
    private float bound_x;

    /// <summary>
    /// Example: a scale width of 1500 gives 1500 - 960 = 540 of horizontal travel.
    /// </summary>
    public float moveableWidth
    {
        get
        {
            return this.BGWidth - this.ScreenWidth;
        }
    }
    public float moveableHeight
    {
        get
        {
            return this.BGheight-this.ScreenHeight;
        }
    }

    void Awake()
    {
        BGWidth = this.transform.localScale.x;
        BGheight = this.transform.localScale.y;
    }

    public void SetCenter(Vector2 centerPoint)
    {
        var v = CalculateOffset(centerPoint);
        // The result is negated so the background slides left as the target centre moves right.
        offset_x = -v.x;
        offset_y = -v.y;
        this.transform.localPosition = new Vector3(offset_x,offset_y,0f);
        if(parent1 != null)
        {
            parent1.localPosition = new Vector3(offset_x,offset_y,0f);
        }
        parent.localPosition = new Vector3(offset_x,offset_y,0f);
    }

    public void Update()
    {
    }

    public void OnDrag(Vector2 delta)
    {
        offset_x += delta.x;
        // A step that would leave the range on this axis is undone and that axis of the delta is
        // zeroed, so the other axis can still move. Example: offset -530 with delta -20 gives
        // -550, which is past -540, so that step is rejected.
        if (offset_x > 0f || offset_x < -this.moveableWidth)
        {
            offset_x -= delta.x;
            delta = new Vector2(0f, delta.y);
        }
        offset_y += delta.y;
        if (offset_y > 0f || offset_y < -this.moveableHeight)
        {
            offset_y -= delta.y;
            delta = new Vector2(delta.x, 0f);
        }

        this.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
        if (parent1 != null)
        {
            parent1.localPosition += new Vector3(delta.x, delta.y, 0f);
        }
        parent.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    /// <summary>
    /// Example: with a 1500x1000 background, centre (700,400) gives (220,80). A centre of (100,100)
    /// clamps to (0,0).
    /// </summary>
    private Vector2 CalculateOffset(Vector2 centerPoint)
    {
        var offset = Vector2.zero;
        var x = centerPoint.x - this.ScreenWidth / 2;
        var y = centerPoint.y - this.ScreenHeight / 2;
        if (x < 0)
            x = 0f;
        else if (x > this.moveableWidth)
            x = this.moveableWidth;
        if (y < 0)
            y = 0f;
        else if (y > this.moveableHeight)
            y = this.moveableHeight;
        offset = new Vector2(x, y);
        return offset;
    }
}
