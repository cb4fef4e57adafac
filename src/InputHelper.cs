/*
 * Builds a touch list from the left mouse button so touch-handling code can also be driven by a
 * mouse. It returns one touch while the button is pressed, released or held, and an empty list
 * otherwise.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class InputHelper : MonoBehaviour
{
    /// <summary>
    /// Keeps the previous position between calls so each Moved or Ended touch gets a delta; it is
    /// null when there is no button activity.
    /// </summary>
    private static TouchCreator lastFakeTouch;

    public static List<Touch> GetTouches()
    {
        List<Touch> tempTouchList = new List<Touch>();
        if (lastFakeTouch == null)
            lastFakeTouch = new TouchCreator();

        if (Input.GetMouseButtonDown(0))
        {
            lastFakeTouch.phase = TouchPhase.Began;
            lastFakeTouch.deltaPosition = new Vector2(0, 0);
            lastFakeTouch.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            lastFakeTouch.fingerId = 0;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            lastFakeTouch.phase = TouchPhase.Ended;
            Vector2 temp = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // The delta is measured from the previous call's position; for example, moving from
            // (100,200) to (130,190) gives (30,-10).
            lastFakeTouch.deltaPosition = temp - lastFakeTouch.position;
            lastFakeTouch.position = temp;
            lastFakeTouch.fingerId = 0;
        }
        else if (Input.GetMouseButton(0))
        {
            lastFakeTouch.phase = TouchPhase.Moved;
            Vector2 temp = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            lastFakeTouch.deltaPosition = temp - lastFakeTouch.position;
            lastFakeTouch.position = temp;
            lastFakeTouch.fingerId = 0;
        }
        else
        {
            lastFakeTouch = null;
        }

        if (lastFakeTouch != null)
        {
            tempTouchList.Add(lastFakeTouch.Create());
        }

        return tempTouchList;
    }
}
