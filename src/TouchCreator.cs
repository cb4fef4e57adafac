/*
 * Builds a Touch from four public fields set beforehand; each Create call copies their current
 * values into a new Touch.
 */
using UnityEngine;

public class TouchCreator
{
    public TouchPhase phase;
    public Vector2 deltaPosition;
    public Vector2 position;
    public int fingerId;

    public Touch Create()
    {
        Touch touch = new Touch();
        touch.phase = phase;
        touch.deltaPosition = deltaPosition;
        touch.position = position;
        touch.fingerId = fingerId;
        return touch;
    }
}
