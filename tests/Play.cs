using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as the host does: its levels, its commands, its screen.</summary>
static class Play
{
    static Play() { Levels.Register(); }

    /// <summary>A fresh engine at LEVEL, with a save of DAY (none for day 1).</summary>
    public static void Start(string level, int day = 1, int total = 0)
    {
        Engine.Reset();
        Engine.RethrowExceptions = true;
        PlayerPrefs.DeleteAll();
        if (day > 1) { PlayerPrefs.SetInt("Day", day); PlayerPrefs.SetInt("Total", total); }
        Application.LoadLevel(level);
        Engine.Step();
    }

    public static void Do(params string[] commands) { foreach (string c in commands) Program.Execute(c); }
    public static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>Plays until the condition holds, for ten seconds at most.</summary>
    public static void Until(System.Func<bool> condition)
    {
        for (int i = 0; i < 600 && !condition(); i++) Engine.Step();
        Assert.True(condition());
    }
    public static void Use(string name) { Do("goto \"" + name + "\"", "look \"" + name + "\"", "button Submit"); }
    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static string Text(string path) { return Get<Text>(path).text; }
    public static float Alpha(string path) { return Get<CanvasGroup>(path).alpha; }
    public static string Line(string who) { return Text("Canvas/Dialogue UI/Dialogue Panel/" + who + "/Line"); }
    public static bool Shown(string path) { return Program.Screen().Contains(path + ": "); }
    public static FPSController Player { get { return Object.FindObjectOfType<FPSController>(); } }
}
