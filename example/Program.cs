// The start: plays the engine's part for the game's scripts. It loads the menu, then reads one
// command a line and turns it into frames, taps, touches and contacts; `show` prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // Two fingers on the screen; one finger is the mouse, which InputHelper turns into a touch.
    static Touch[] fingers;

    public static void Main()
    {
        // Register must run first, because Load calls the builder stored under the scene's name,
        // and Register is what puts it in Engine.builders.
        Scenes.Register();
        Engine.Load("tables");
        string line;
        // Stops at the end of input, or when Run answers false for quit.
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    public static bool Run(string line)
    {
        // Empty entries are dropped, so a blank line gives no words and FirstOrDefault gives null,
        // which does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "quit":
                    return false;
                case "wait":
                    // Seconds become frames of Time.deltaTime: with 0.02, wait 1 gives 50 frames,
                    // while wait 0.005 rounds 0.25 down to no frame at all.
                    for (int frames = (int)Math.Round(Number(words[1]) / Time.deltaTime); frames > 0; frames--)
                        Frame();
                    break;
                case "click":
                    GameObject clicked = Find(words[1]);
                    Button button = clicked?.GetComponent<Button>();
                    // Find has already reported an absent or off-screen object, so this message is
                    // only for a found object that has no interactable Button.
                    if (button != null && button.interactable)
                        button.onClick.Invoke();
                    else if (clicked != null)
                        Console.WriteLine(words[1] + " cannot be clicked");
                    break;
                case "touch":
                    Touch(words.Skip(1).Select(Number).ToArray());
                    break;
                case "release":
                    // Released is set only if the mouse was held, and Engine.Frame clears it after
                    // the next frame, so GetMouseButtonUp sees it once.
                    Input.mouseReleased = Input.mouseHeld;
                    Input.mouseHeld = false;
                    fingers = null;
                    break;
                case "hit":
                    GameObject gameObject = Find(words[1]);
                    GameObject otherObject = Find(words[2]);
                    Collider other = otherObject?.GetComponent<Collider>();
                    // If the first object is missing, Find has reported it; the collider message
                    // is only for a second object that was found.
                    if (gameObject != null && other != null)
                        Engine.Contact(gameObject, other);
                    else if (otherObject != null)
                        Console.WriteLine(words[2] + " has no collider");
                    break;
                case "put":
                    GameObject moved = Find(words[1]);
                    if (moved != null)
                        moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("cannot do: " + line);
        }
        return true;
    }

    static void Frame()
    {
        // While two fingers are held, their touches stay as set; otherwise each frame rebuilds the
        // touches from the mouse state.
        if (fingers == null)
            Input.touches = InputHelper.GetTouches().ToArray();
        Engine.Frame();
    }

    // One finger: the mouse held there. Two: touches, held until the next touch or release.
    static void Touch(float[] p)
    {
        // Two numbers move the mouse, and Pressed is true only if it was not already held, so a
        // second touch drags rather than presses. Four numbers give two fingers; one or three
        // throw IndexOutOfRangeException, which Run catches.
        if (p.Length == 2)
        {
            Input.mousePressed = !Input.mouseHeld;
            Input.mouseHeld = true;
            Input.mousePosition = new Vector3(p[0], p[1], 0);
            fingers = null;
            return;
        }
        // The first two-finger touch begins and later ones move; deltaPosition stays zero.
        TouchPhase phase = fingers == null ? TouchPhase.Began : TouchPhase.Moved;
        fingers = new[] { new Touch { position = new Vector2(p[0], p[1]), phase = phase },
            new Touch { position = new Vector2(p[2], p[3]), phase = phase, fingerId = 1 } };
        Input.touches = fingers;
    }

    // Active in the scene, and not slid out of the screen's width.
    static GameObject Find(string name)
    {
        GameObject gameObject = GameObject.Find(name);
        if (gameObject == null || !OnScreen(gameObject))
        {
            Console.WriteLine("no " + name + " on the screen");
            return null;
        }
        return gameObject;
    }

    /// <summary>
    /// Objects without a RectTransform always count as on screen. A UI object whose anchored x is
    /// 480 or more, either way, is off a 480-wide screen.
    /// </summary>
    static bool OnScreen(GameObject gameObject) =>
        !(gameObject.transform is RectTransform rect) || Math.Abs(rect.anchoredPosition.x) < Screen.width;

    /// <summary>
    /// Invariant culture reads a dot as the decimal mark on any machine.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (GameObject gameObject in Engine.objects.Where(o => o.activeInHierarchy && OnScreen(o)))
        {
            List<string> shows = new List<string>();
            Text text = gameObject.GetComponent<Text>();
            if (text != null)
                shows.Add("\"" + text.text + "\"");
            Button button = gameObject.GetComponent<Button>();
            if (button != null)
                shows.Add(button.interactable ? "button" : "button, not interactable");
            Image image = gameObject.GetComponent<Image>();
            if (image != null && image.sprite != null)
                shows.Add("image " + image.sprite.name);
            Rigidbody body = gameObject.GetComponent<Rigidbody>();
            if (body != null)
                shows.Add("at " + body.position);
            Console.WriteLine("  " + gameObject.name + (shows.Count > 0 ? ": " + string.Join(", ", shows) : ""));
        }
    }
}
