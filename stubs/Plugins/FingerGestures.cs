// Stand-in for the FingerGestures plug-in's global gesture events. There is no touch screen: each
// frame it reads the first finger from the engine's input, which the start feeds from its typed
// touch and mouse commands, and raises the events. A finger lifted where it went down is a tap; a
// finger that moves is a drag.
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up, Down }

    public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
    public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
    public delegate void TapEventHandler(Vector2 fingerPos);
    public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
    public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
    public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);

    static FingerDownEventHandler fingerDown;
    static FingerUpEventHandler fingerUp;
    static TapEventHandler tap;
    static DragBeginEventHandler dragBegin;
    static DragMoveEventHandler dragMove;
    static SwipeEventHandler swipe;

    // The engine forgets its frame listeners when it starts afresh, so each new listener here
    // makes sure the frames are read, and the listeners of the run before it go.
    public static event FingerDownEventHandler OnFingerDown { add { Listen(); fingerDown += value; } remove { fingerDown -= value; } }
    public static event FingerUpEventHandler OnFingerUp { add { Listen(); fingerUp += value; } remove { fingerUp -= value; } }
    public static event TapEventHandler OnTap { add { Listen(); tap += value; } remove { tap -= value; } }
    public static event DragBeginEventHandler OnDragBegin { add { Listen(); dragBegin += value; } remove { dragBegin -= value; } }
    public static event DragMoveEventHandler OnDragMove { add { Listen(); dragMove += value; } remove { dragMove -= value; } }
    public static event SwipeEventHandler OnSwipe { add { Listen(); swipe += value; } remove { swipe -= value; } }

    static bool down, dragging;
    static Vector2 start, last;
    static float downAt;
    static int frame;

    static void Listen()
    {
        if (Time.frameCount < frame)
        {
            fingerDown = null;
            fingerUp = null;
            tap = null;
            dragBegin = null;
            dragMove = null;
            swipe = null;
            down = false;
        }
        frame = Time.frameCount;
        Engine.FrameStarted -= ReadFinger;
        Engine.FrameStarted += ReadFinger;
    }

    static void ReadFinger()
    {
        frame = Time.frameCount;
        Vector2 at = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            down = true;
            dragging = false;
            start = last = at;
            downAt = Time.realtimeSinceStartup;
            if (fingerDown != null) fingerDown(0, at);
        }
        if (down && (at.x != last.x || at.y != last.y))
        {
            if (!dragging)
            {
                dragging = true;
                if (dragBegin != null) dragBegin(at, start);
            }
            if (dragMove != null) dragMove(at, at - last);
            last = at;
        }
        if (down && !Input.GetMouseButton(0))
        {
            down = false;
            if (fingerUp != null) fingerUp(0, at, Time.realtimeSinceStartup - downAt);
            if (!dragging && tap != null) tap(at);
            Vector2 stroke = at - start;
            float held = Time.realtimeSinceStartup - downAt;
            // A quick stroke, at least 50 pixels in under a quarter of a second, is also a swipe.
            if (dragging && swipe != null && stroke.magnitude >= 50 && held <= 0.25f)
                swipe(start, Mathf.Abs(stroke.x) > Mathf.Abs(stroke.y) ? (stroke.x > 0 ? SwipeDirection.Right : SwipeDirection.Left)
                    : stroke.y > 0 ? SwipeDirection.Up : SwipeDirection.Down, stroke.magnitude / held);
        }
    }
}
