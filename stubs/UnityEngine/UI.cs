// Stands in for the Unity engine (not on these machines): its UI components, button events and
// scene loading, as the game's scripts use them.
using System;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The named scene is built at the end of the frame.
        public static void LoadScene(string name) => Engine.next = name;
    }
}

namespace UnityEngine.EventSystems
{
}
