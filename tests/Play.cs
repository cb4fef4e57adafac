using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state and the scripts' static fields are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as example/ does: its scenes, its commands, the engine stand-in's frames.
static class Play
{
    // A new run of the game at that scene, with the prefs that the setup saves.
    public static void Open(string scene, Action setup = null)
    {
        Program.Run("release");
        Input.mouseReleased = false;
        PlayerPrefs.DeleteAll();
        setup?.Invoke();
        Time.time = 0;
        Scenes.Register();
        Engine.Load(scene);
    }

    // The menu, its buttons slid in.
    public static Controller Menu()
    {
        Open("tables");
        Run("wait 1.5");
        return Get<Controller>("Controller");
    }

    // A match under way: the puck placed, the mallet sound free to play.
    public static void Match(int nplayer, int level = 0, int mali = 0)
    {
        Game.nplayer = nplayer;
        Game.level = level;
        NewPlayer1.mali = NewPlayer2.mali = mali;
        Open("airtable");
        Run("wait 2");
    }

    // Runs the example's commands and returns what they logged.
    public static string Run(params string[] commands) => Log(() => Array.ForEach(commands, c => Program.Run(c)));

    public static string Log(Action action)
    {
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return log.ToString();
    }

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static Vector3 At(string name) => GameObject.Find(name).transform.position;
}
