/*
 * Checks how InputHelper.GetTouches turns mouse state into touches. Each call to Mouse writes a
 * position and the pressed, held and released flags into the static Input fields, then reads one
 * frame's touches, so consecutive calls play out a single drag.
 */
using UnityEngine;
using Xunit;

public class InputHelperTests
{
    static Touch[] Mouse(float x, float y, bool pressed, bool held, bool released)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mousePressed = pressed;
        Input.mouseHeld = held;
        Input.mouseReleased = released;
        return InputHelper.GetTouches().ToArray();
    }

    [Fact]
    public void MouseIsOneTouchThatBeginsMovesAndEnds()
    {
        Touch began = Assert.Single(Mouse(100, 200, true, true, false));
        Assert.Equal((TouchPhase.Began, 100f, 200f), (began.phase, began.position.x, began.position.y));
        // The delta is measured from the previous call's position: 130 - 100 = 30 and 260 - 200 =
        // 60, and on release 300 - 260 = 40.
        Touch moved = Assert.Single(Mouse(130, 260, false, true, false));
        Assert.Equal((TouchPhase.Moved, 130f, 260f, 30f, 60f), (moved.phase, moved.position.x, moved.position.y, moved.deltaPosition.x, moved.deltaPosition.y));
        Touch ended = Assert.Single(Mouse(130, 300, false, false, true));
        Assert.Equal((TouchPhase.Ended, 130f, 300f, 0f, 40f), (ended.phase, ended.position.x, ended.position.y, ended.deltaPosition.x, ended.deltaPosition.y));
        Assert.Empty(Mouse(130, 300, false, false, false));
    }
}
