// Stands in for the Unity engine (not on these machines): time, input, screen, saved preferences,
// the log and the platform, as the game's scripts read them. The example sets time, input and screen.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int fingerId;
    }

    // The mouse's pressed and released flags hold for one frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseHeld, mousePressed, mouseReleased;

        public static bool GetMouseButtonDown(int button) => button == 0 && mousePressed;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseReleased;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    public enum ScreenOrientation { Portrait }

    public static class Screen
    {
        public static int width, height;
        public static ScreenOrientation orientation;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, OSXPlayer }

    public enum SystemLanguage { English, French, German, Italian, Spanish }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        // The machine's language, as the engine reads the system's.
        public static SystemLanguage systemLanguage =>
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.English;
    }
}
