// Stand-in for FingerGestures: the touch events a touch sends as OnFingerDown, OnDrag, OnSwipe, OnFingerUp.
using UnityEngine;

public class FingerGestures
{
    public class Finger
    {
        /// <summary>
        /// Only Index is kept here; the library's Finger also tracks position, phase and timing.
        /// </summary>
        public int Index { get; set; }
        public Finger(int index = 0) { Index = index; }
    }

    public enum SwipeDirection { Up, UpperLeft, UpperRight, Left, Right, Down, LowerLeft, LowerRight, None }
}

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class FingerDownEvent
{
    public FingerGestures.Finger Finger { get; set; }
    public Vector2 Position { get; set; }
}

public class FingerUpEvent
{
    public FingerGestures.Finger Finger { get; set; }
    public Vector2 Position { get; set; }
}

public class DragGesture
{
    public FingerGestures.Finger[] Fingers { get; set; }
    public ContinuousGesturePhase Phase { get; set; }
    public Vector2 Position { get; set; }
}

public class SwipeGesture
{
    public FingerGestures.Finger[] Fingers { get; set; }
    public FingerGestures.SwipeDirection Direction { get; set; }
}
