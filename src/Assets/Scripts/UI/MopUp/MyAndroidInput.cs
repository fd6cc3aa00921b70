/*
 * Polls Unity touches each frame and re-raises them as events. A single touch forwards its phase
 * to the matching event. Two touches report pinch changes through OnAndroidTouchsGestureEvent and,
 * when both fingers move, a two-finger pan through MoveEvent. With more than two touches only the
 * first two are used, and only for panning. position1 and position2 keep the previous finger
 * positions, and the outer sentinel means no baseline is stored yet.
 */
using UnityEngine;

public class MyAndroidInput : MonoBehaviour
{

    public delegate void A(int x, int y);

    public delegate void OnAndroidTouchBeganEventHandel(Vector2 position);
    public delegate void OnAndroidTouchMovedEventHandel(Vector2 position, Vector2 delta);
    public delegate void OnAndroidTouchStationaryEventHandel(Vector2 position);
    public delegate void OnAndroidTouchEndedEventHandel(Vector2 position);
    public delegate void OnAndroidTouchCanceledEventHandel(Vector2 position);
    /// <summary>
    /// The bool is true when the fingers spread apart. The float is the previous distance minus the
    /// new one.
    /// </summary>
    public delegate void OnAndroidTouchsGestureEventHandel(bool gesture,float delate);

    /// <summary>
    /// Move passes true for a horizontal pan and false for a vertical one, with the signed step in
    /// pixels.
    /// </summary>
    public delegate void MoveEventHandle(bool direction,float diatance);
    public event OnAndroidTouchBeganEventHandel OnAndroidTouchBeganEvent;
    public event OnAndroidTouchMovedEventHandel OnAndroidTouchMovedEvent;
    public event OnAndroidTouchStationaryEventHandel OnAndroidTouchStationaryEvent;
    public event OnAndroidTouchEndedEventHandel OnAndroidTouchEndedEvent;
    public event OnAndroidTouchCanceledEventHandel OnAndroidTouchCanceledEvent;

    public event OnAndroidTouchsGestureEventHandel OnAndroidTouchsGestureEvent;
    public event MoveEventHandle MoveEvent;
    /// <summary>
    /// Zero means no earlier two-finger distance is recorded.
    /// </summary>
    private float lastDistance = 0;

    /// <summary>
    /// Sentinel value for position1 and position2 that marks that no baseline pair is stored.
    /// </summary>
    private static Vector2 outer = new Vector2(10000, 10000);
    private Vector2 position1 = MyAndroidInput.outer;
    private Vector2 position2 = MyAndroidInput.outer;

    void Start()
    {
        var a = 10;
        var delgate_a = new A(max);
        delgate_a += a == 10 ? new A(max) : new A(max);
        delgate_a(100, 10);
    }

    void Update()
    {
        // With zero or one touch, both the pinch and pan baselines are cleared, so the next
        // two-finger gesture starts fresh.
        if (Input.touches.Length <= 1)
        {
            if (lastDistance != 0)
            {
                lastDistance = 0;
            }
            this.position1 = MyAndroidInput.outer;
            this.position2 = MyAndroidInput.outer;
        }
        if (Input.touches.Length == 1)
        {
            Touch touch = Input.touches[0];


            if (touch.phase == TouchPhase.Began)
            {
                OnAndroidTouchBegan(touch.position);
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                OnAndroidTouchMoved(touch.position, touch.deltaPosition);
            }
            else if (touch.phase == TouchPhase.Stationary)
            {
                OnAndroidTouchStationary(touch.position);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                OnAndroidTouchEnded(touch.position);
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                OnAndroidTouchCanceled(touch.position);
            }
        }
        else if (Input.touches.Length == 2)
        {
            // Runs when either finger moved. The first such frame only records the distance,
            // because lastDistance is still 0.
            if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved)
            {
                var distance = (Input.touches[0].position - Input.touches[1].position).magnitude;
                if (lastDistance != 0)
                {
                    // Example: a distance going from 200 to 230 raises (true, -30), and going from
                    // 230 to 200 raises (false, 30). Equal distances give false.
                    OnAndroidTouchsGesture(lastDistance < distance ? (lastDistance == distance ? false : true) : false, lastDistance - distance);
                }
                lastDistance = distance;
        }
            if (Input.touches[0].phase == TouchPhase.Moved && Input.touches[1].phase == TouchPhase.Moved)
            {
                // The first frame with both fingers moving only stores the baseline and returns,
                // so the pan starts on the next frame.
                if (this.position1 == MyAndroidInput.outer)
                {
                    this.position1 = Input.touches[0].position;
                    this.position2 = Input.touches[1].position;
                    return;
                }
                var t1 = Input.touches[0].position - this.position1;
                var t2 = Input.touches[1].position - this.position2;
                this.position1 = Input.touches[0].position;
                this.position2 = Input.touches[1].position;
                // A pan is raised on an axis only when both fingers moved the same way on it,
                // using the larger step. Example: t1.x = -4 and t2.x = -9 give Move(true, -9). A
                // pinch has opposite signs, so it produces no pan.
                if ((t1.x < 0f && t2.x < 0f) || (t1.x > 0f && t2.x > 0f))
                {
                    float detal = Mathf.Abs(t1.x) > Mathf.Abs(t2.x) ? t1.x : t2.x;
                    this.Move(true, detal);
                }
                if ((t1.y < 0f && t2.y < 0f) || (t1.y > 0f && t2.y > 0f))
                {
                    float detal = Mathf.Abs(t1.y) > Mathf.Abs(t2.y) ? t1.y : t2.y;
                    this.Move(false, detal);
                }
            }
        }
        else if (Input.touches.Length > 2)
        {
            // lastDistance is not reset here, because only the branch for one touch or fewer
            // clears it.
            if (Input.touches[0].phase == TouchPhase.Moved && Input.touches[1].phase == TouchPhase.Moved)
            {
                if (this.position1 == MyAndroidInput.outer)
                {
                    this.position1 = Input.touches[0].position;
                    this.position2 = Input.touches[1].position;
                    return;
                }
                var t1 = Input.touches[0].position - this.position1;
                var t2 = Input.touches[1].position - this.position2;
                this.position1 = Input.touches[0].position;
                this.position2 = Input.touches[1].position;
                if ((t1.x < 0f && t2.x < 0f) || (t1.x > 0f && t2.x > 0f))
                {
                    var deatil = Mathf.Abs(t1.x) > Mathf.Abs(t2.x) ? t1.x : t2.x;
                    this.Move(true, deatil);
                }
                if ((t1.y < 0f && t2.y < 0f) || (t1.y > 0f && t2.y > 0f))
                {
                    var deatil = Mathf.Abs(t1.y) > Mathf.Abs(t2.y) ? t1.y : t2.y;
                    this.Move(false, deatil);
                }
            }
        }
    }

    private void max(int x, int y)
    {
        Debug.Log("x= "+x);
    }

    /// <summary>
    /// Draws the current touch count in a text field at the top left on every GUI pass.
    /// </summary>
    void OnGUI()
    {
        GUI.TextField(new Rect(10, 10, 500, 20), "Touch touch.fingerId: " + Input.touches.Length);
    }
    /// <summary>
    /// Raises MoveEvent only when it has subscribers, which avoids calling a null delegate.
    /// </summary>
    private void Move(bool direction,float moveDistance)
    {
        if (this.MoveEvent != null)
            this.MoveEvent(direction,moveDistance);
    }
    /// <summary>
    /// Each wrapper below has the same null check and forwards its arguments unchanged.
    /// </summary>
    private void OnAndroidTouchBegan(Vector2 position)
    {
        if (OnAndroidTouchBeganEvent != null)
            OnAndroidTouchBeganEvent(position);

    }
    private void OnAndroidTouchMoved(Vector2 position, Vector2 delta)
    {
        if (OnAndroidTouchMovedEvent != null)
            OnAndroidTouchMovedEvent(position, delta);
    }
    private void OnAndroidTouchStationary(Vector2 position)
    {
        if (OnAndroidTouchStationaryEvent != null)
            OnAndroidTouchStationaryEvent(position);

    }
    private void OnAndroidTouchEnded(Vector2 position)
    {
        if (OnAndroidTouchEndedEvent != null)
            OnAndroidTouchEndedEvent(position);
    }
    private void OnAndroidTouchCanceled(Vector2 position)
    {
        if (OnAndroidTouchCanceledEvent != null)
            OnAndroidTouchCanceledEvent(position);
    }
    private void OnAndroidTouchsGesture(bool gesture,float delta)
    {
        if (OnAndroidTouchsGestureEvent != null)
            OnAndroidTouchsGestureEvent(gesture, delta);
    }
}
