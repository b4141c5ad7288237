/*
 * Drives a level from the console. Main registers the levels and loads the one named by the joined
 * arguments, so a two-word name such as Fire Final needs no quotes. It then reads one command per
 * line until end of input, quit, or Engine.QuitRequested. Execute splits each line with Tokens and
 * calls the Engine for input, time and stepping. Most commands that change the scene then call
 * Engine.Step once; wait and axis do not. Screen turns the scene into a text snapshot. An
 * exception from a command is printed, and the session goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Starts the game at a level (Fire unless named) and plays it from commands typed one a line:
/// wait SECONDS, key KEYCODE, button NAME, axis NAME VALUE, goto OBJECT [WHO], look OBJECT,
/// send OBJECT METHOD [ARGUMENT], bark OBJECT CONVERSATION, screen, quit.
/// Names with spaces go in double quotes.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Levels.Register();
        string level = args.Length > 0 ? string.Join(" ", args) : "Fire";
        // Returns 1 for an unknown level name, 0 once the session ends.
        if (!Engine.HasLevel(level)) { Console.WriteLine("Unknown level '" + level + "'"); return 1; }
        Application.LoadLevel(level);
        Engine.Step();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // A bad number in wait or axis, or a missing value token for axis, throws. The error
            // is printed as a line, and the next command is read.
            try { if (!Execute(line)) break; }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
        return 0;
    }

    /// <summary>
    /// Each match is either a double-quoted run, returned without its quotes (so "" gives an empty
    /// token), or a run of non-spaces. For example, goto "Door Jerome" Player gives goto, Door
    /// Jerome, Player.
    /// </summary>
    private static List<string> Tokens(string line)
    {
        var tokens = new List<string>();
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
            tokens.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        return tokens;
    }

    /// <summary>
    /// GameObject.Find accepts slash paths such as Canvas/Fade.
    /// </summary>
    private static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Console.WriteLine("No object '" + name + "' here");
        return g;
    }

    /// <summary>Runs one command; false ends the session.</summary>
    public static bool Execute(string line)
    {
        List<string> t = Tokens(line);
        // A blank line is ignored and keeps the session going.
        if (t.Count == 0) return true;
        string arg = t.Count > 1 ? t[1] : null;
        switch (t[0])
        {
            case "quit":
                return false;
            case "wait":
                // The invariant culture makes "0.5" parse the same under any locale.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "key":
                KeyCode key;
                // Key names match without regard to case. An unknown name is reported, and nothing
                // is pressed.
                if (!Enum.TryParse(arg, true, out key)) { Console.WriteLine("Unknown key '" + arg + "'"); break; }
                Engine.PressKey(key);
                Engine.Step();
                break;
            case "button":
                Engine.PressButton(arg);
                Engine.Step();
                break;
            case "axis":
                Engine.SetAxis(arg, float.Parse(t[2], CultureInfo.InvariantCulture));
                break;
            case "goto":
                GoTo(arg, t.Count > 2 ? t[2] : "Player");
                break;
            case "look":
                GameObject target = Find(arg);
                if (target == null) break;
                Collider c = target.GetComponent<Collider>();
                // Aims at the box collider's centre; other colliders are aimed at their object's
                // position. A character's box is centred 64 up, so the player looks at its middle.
                // Duration 0 turns at once.
                UnityEngine.Object.FindObjectOfType<FPSController>().StareAtPoint(target.transform.position + (c is BoxCollider ? ((BoxCollider)c).center : Vector3.zero), 0);
                Engine.Step();
                break;
            case "send":
                GameObject receiver = Find(arg);
                if (receiver == null || t.Count < 3) break;
                // The optional fourth token goes to the method as a string. DontRequireReceiver
                // keeps a missing method from logging an error.
                receiver.SendMessage(t[2], t.Count > 3 ? t[3] : null, SendMessageOptions.DontRequireReceiver);
                Engine.Step();
                break;
            case "bark":
                GameObject speaker = Find(arg);
                if (speaker == null || t.Count < 3) break;
                DialogueManager.Bark(t[2], speaker.transform);
                Engine.Step();
                break;
            case "screen":
                Console.Write(Screen());
                break;
            default:
                Console.WriteLine("Unknown command '" + t[0] + "'");
                break;
        }
        // Also ends the session when the command itself asked to quit.
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Moves WHO onto OBJECT, keeping WHO's height; before something solid it stops 70 short, facing
    /// it, so that it can be looked at and used.
    /// </summary>
    private static void GoTo(string objectName, string whoName)
    {
        GameObject target = Find(objectName), who = Find(whoName);
        if (target == null || who == null) return;
        Vector3 goal = target.transform.position;
        goal.y = who.transform.position.y;
        Collider c = target.GetComponent<Collider>();
        // Triggers are entered, not faced, so only solid colliders stop WHO short.
        if (c != null && !c.isTrigger)
        {
            Vector3 away = who.transform.position - goal;
            away.y = 0;
            // With WHO at (0,0,-150) and the target at (0,0,400), away is (0,0,-550), so the goal
            // becomes (0,0,330). If they already share a spot, Vector3.back is used instead.
            goal += (away.magnitude > 0.01f ? away.normalized : Vector3.back) * 70;
        }
        who.transform.position = goal;
        Engine.Step();
    }

    /// <summary>
    /// Builds a root-first path, in the same shape as the slash paths that GameObject.Find accepts.
    /// </summary>
    private static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    private static bool Visible(Component c)
    {
        // Any CanvasGroup below alpha 0.01 on the object or an ancestor hides it.
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null && g.alpha < 0.01f) return false;
        }
        return true;
    }

    /// <summary>What the screen shows: the visible texts, the overlay, what plays and animates.</summary>
    public static string Screen()
    {
        var s = new System.Text.StringBuilder();
        s.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- {0}, {1:F1}s ---", Application.loadedLevelName, Time.time));
        CanvasGroup fade = GameObject.Find("Canvas/Fade") == null ? null : GameObject.Find("Canvas/Fade").GetComponent<CanvasGroup>();
        // The fade is reported only when its group shows. Any colour other than pure white is
        // reported as black.
        if (fade != null && fade.alpha > 0.01f)
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "[fade {0:F2}, {1}]", fade.alpha, GameObject.Find("Canvas/Fade").GetComponent<Image>().color == Color.white ? "white" : "black"));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.enabled && text.color.a > 0.01f && !string.IsNullOrEmpty(text.text) && Visible(text))
                s.AppendLine(PathOf(text.transform) + ": " + text.text.Replace("\n", " | "));
        foreach (tk2dTextMesh m in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>().Where(m => !string.IsNullOrEmpty(m.committedText)))
            s.AppendLine(PathOf(m.transform) + ": " + m.committedText);
        // Only playing sources are listed, with their clip's name and volume.
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "sound {0} ({1:F2})", a.clip.name, a.volume));
        foreach (tk2dSpriteAnimator a in UnityEngine.Object.FindObjectsOfType<tk2dSpriteAnimator>().Where(a => a.CurrentClip != null))
            s.AppendLine("clip " + PathOf(a.transform) + ": " + a.CurrentClip.name);
        foreach (Animator a in UnityEngine.Object.FindObjectsOfType<Animator>().Where(a => a.currentState != null))
            s.AppendLine("animation " + PathOf(a.transform) + ": " + a.currentState);
        return s.ToString();
    }
}
