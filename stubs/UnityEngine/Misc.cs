// Stand-in for the rest of the Unity engine that the scripts call: Debug, PlayerPrefs (kept in a
// file in the current folder), RenderSettings, Canvas, CanvasGroup, Animator and Animation (they
// record what plays), AudioSource (plays no sound, records it), assets, Gizmos (draw nothing);
// also UnityEngine.Events (UnityEvent) and UnityEngine.UI (Text, Image, Button).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Messages go to standard output, not to Unity's console or log file.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.prefs";
        private static Dictionary<string, int> s_values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int tab = line.LastIndexOf('\t');
                            if (tab > 0) s_values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                        }
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        /// <summary>
        /// Every SetInt and DeleteAll rewrites the file at once. Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.gray;
    }

    public enum FilterMode { Point }

    public class Texture2D : Object { }

    public class AudioClip : Object
    {
        public float length = 1;
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Animator : Behaviour
    {
        /// <summary>The stand-in's record of the last state played.</summary>
        public string currentState;
        public void Play(string stateName) { currentState = stateName; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, and Play always returns true. Unity clears
        /// isPlaying when the clip ends, and Play returns false when there is no clip.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake;
        private bool m_playing;
        private float m_start;
        /// <summary>A clip that doesn't loop ends after its length.</summary>
        public bool isPlaying { get { return m_playing && (loop || clip == null || Time.time - m_start < clip.length); } }
        private void Awake() { if (playOnAwake) Play(); }
        public void Play() { m_playing = true; m_start = Time.time; }
        public void Stop() { m_playing = false; }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Both calls draw nothing, whereas Unity draws in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private List<Action> m_listeners = new List<Action>();
        public void AddListener(Action call) { m_listeners.Add(call); }
        public void Invoke() { foreach (Action a in m_listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Button : Behaviour { }
}
