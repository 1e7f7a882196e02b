// Stand-in for the FingerGestures input plug-in: the event objects its recognizers send to scripts.
using UnityEngine;

public enum FingerMotionPhase
{
    Started,
    Updated,
    Ended
}

public enum FingerHoverPhase
{
    Enter,
    Exit
}

/// <summary>
/// Holds only position or phase; the plug-in's events also carry the finger and selection.
/// </summary>
public class FingerMotionEvent
{
    public FingerMotionEvent(Vector2 position, FingerMotionPhase phase)
    {
        Position = position;
        Phase = phase;
    }

    public Vector2 Position { get; internal set; }
    public FingerMotionPhase Phase { get; internal set; }
}

public class FingerDownEvent
{
    public FingerDownEvent(Vector2 position)
    {
        Position = position;
    }

    public Vector2 Position { get; internal set; }
}

public class FingerUpEvent
{
    public FingerUpEvent(Vector2 position)
    {
        Position = position;
    }

    public Vector2 Position { get; internal set; }
}

public class FingerHoverEvent
{
    public FingerHoverEvent(FingerHoverPhase phase)
    {
        Phase = phase;
    }

    public FingerHoverPhase Phase { get; internal set; }
}
