// Stand-in for the Unity player loop, time and input, with the stand-in's own host API (Engine):
// levels are built by builders that the host registers, frames run at a fixed 60 per second of
// simulated time, and input is pressed for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static List<Component> s_components = new List<Component>();
        internal static int s_suspend;
        private static List<Coroutine> s_coroutines = new List<Coroutine>();
        private static List<Tuple<float, Object, Action>> s_schedules = new List<Tuple<float, Object, Action>>();
        private static Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
        private static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        private static bool s_endOfFrame, s_sceneToWake;

        /// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
        public static bool QuitRequested;
        /// <summary>When set (tests), an exception in a script stops the run instead of being logged.</summary>
        public static bool RethrowExceptions;
        /// <summary>Called by Reset so that other stand-ins clear their static state.</summary>
        public static event Action Resetting;

        public static void RegisterLevel(string name, Action builder) { s_levels[name] = builder; }

        public static bool HasLevel(string name) { return s_levels.ContainsKey(name); }

        public static void Reset()
        {
            ClearScene();
            Time.Reset();
            Input.Reset();
            QuitRequested = false;
            Application.loadedLevelName = null;
            if (Resetting != null) Resetting();
        }

        internal static void ClearScene()
        {
            foreach (GameObject g in GameObject.s_all.ToArray())
                if (!g.m_destroyed && g.transform.parent == null) Object.Destroy(g);
            s_coroutines.Clear();
            s_schedules.Clear();
            s_sceneToWake = false;
        }

        /// <summary>
        /// A known level is built at once: the old scene is cleared and the builder runs inside
        /// this call. In Unity the load takes effect at the next frame, so code that runs after
        /// this call sees the new scene here, not the old one.
        /// </summary>
        internal static void LoadLevel(string name)
        {
            Action builder;
            if (!s_levels.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' is not known"); return; }
            ClearScene();
            Application.loadedLevelName = name;
            // As a scene is loaded in Unity: every object and field now, Awake and OnEnable when the
            // frame ends (here, as the next one begins).
            s_suspend++;
            try { builder(); }
            finally { s_suspend--; }
            s_sceneToWake = true;
        }

        public static void PressKey(KeyCode key) { Input.s_nextKeys.Add(key); }
        public static void PressButton(string button) { Input.s_nextButtons.Add(button); }
        public static void SetAxis(string axis, float value) { Input.s_axes[axis] = value; }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            if (s_sceneToWake) { s_sceneToWake = false; WakeAll(s_components); }
            Time.Advance();
            Input.BeginFrame();
            foreach (Component c in s_components.ToArray())
            {
                if (!c.IsLive || c.m_started || !(c is MonoBehaviour)) continue;
                c.m_started = true;
                MethodInfo m = FindMethod(c.GetType(), "Start", 0);
                if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                    ((MonoBehaviour)c).StartCoroutine((IEnumerator)Invoke(c, m, null));
                else Call(c, "Start", null, false);
            }
            Physics.UpdateTriggers();
            ForLive("Update");
            foreach (var s in s_schedules.ToArray())
            {
                if (Time.time < s.Item1 || !s_schedules.Contains(s)) continue;
                s_schedules.Remove(s);
                if (ReferenceEquals(s.Item2, null) || !s.Item2.m_destroyed) s.Item3();
            }
            RunCoroutines(false);
            ForLive("OnGUI");
            RunCoroutines(true);
            Input.EndFrame();
        }

        private static void ForLive(string method)
        {
            foreach (Component c in s_components.ToArray())
                if (c.IsLive && c.m_started) Call(c, method, null, false);
        }

        internal static void WakeAll(IEnumerable<Component> components)
        {
            if (s_suspend > 0) return;
            foreach (Component c in components.ToArray())
            {
                if (c.m_destroyed || !c.gameObject.activeInHierarchy) continue;
                if (!c.m_awoken) { c.m_awoken = true; Call(c, "Awake", null, false); }
                if (!c.m_destroyed && c.IsEnabled && !c.m_enabledCalled && c.gameObject.activeInHierarchy)
                {
                    c.m_enabledCalled = true;
                    Call(c, "OnEnable", null, false);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethod);
            s_methods[key] = found;
            return found;
        }

        /// <summary>Calls a method by name, with one argument or none, as SendMessage does.</summary>
        internal static bool Call(Component c, string method, object value, bool hasValue)
        {
            MethodInfo one = FindMethod(c.GetType(), method, 1), none = FindMethod(c.GetType(), method, 0);
            if (one == null && none == null) return false;
            if (one != null && (hasValue || none == null))
            {
                Type p = one.GetParameters()[0].ParameterType;
                if (value is string && p != typeof(string) && p != typeof(object))
                    value = string.IsNullOrEmpty((string)value) ? null : Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture);
                if (value == null && p.IsValueType) value = Activator.CreateInstance(p);
                Invoke(c, one, new[] { value });
            }
            else Invoke(c, none, null);
            return true;
        }

        private static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                if (RethrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        internal static void Schedule(float delay, Object owner, Action action)
        {
            s_schedules.Add(Tuple.Create(Time.time + delay, owner, action));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_routine = routine, m_owner = owner };
            if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started: " + owner.name + " is inactive"); return co; }
            s_coroutines.Add(co);
            StepCoroutine(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_coroutines) if (co.m_owner == (object)owner) co.m_done = true;
        }

        internal static void StopCoroutines(Component owner) { if (owner is MonoBehaviour) StopCoroutines((MonoBehaviour)owner); }

        private static void StepCoroutine(Coroutine co)
        {
            bool more;
            try { more = co.m_routine.MoveNext(); }
            catch (Exception e)
            {
                if (RethrowExceptions) throw;
                Debug.LogError(e.ToString());
                more = false;
            }
            if (!more) { co.m_done = true; return; }
            object y = co.m_routine.Current;
            co.m_wait = y;
            co.m_minFrame = Time.frameCount + 1;
            if (y is WaitForSeconds) co.m_resumeTime = Time.time + ((WaitForSeconds)y).m_seconds;
            else if (y is WaitForEndOfFrame && !s_endOfFrame) co.m_minFrame = Time.frameCount;
            else if (y is IEnumerator) co.m_wait = StartCoroutine(co.m_owner, (IEnumerator)y);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            s_endOfFrame = endOfFrame;
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done || co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy) { co.m_done = true; continue; }
                if (Time.frameCount < co.m_minFrame || (co.m_wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (co.m_wait is WaitForSeconds && Time.time < co.m_resumeTime) continue;
                if (co.m_wait is Coroutine && !((Coroutine)co.m_wait).m_done) continue;
                StepCoroutine(co);
            }
            s_coroutines.RemoveAll(c => c.m_done);
            s_endOfFrame = false;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1;
        public static int frameCount { get; private set; }

        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; frameCount = 0; }

        internal static void Advance()
        {
            frameCount++;
            // Real time moves by the same fixed 1/60 s each frame as game time does, so no wall
            // clock is read. Unity reads the real clock for realtimeSinceStartup and measures
            // deltaTime from it.
            realtimeSinceStartup += Engine.FrameTime;
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftShift, LeftControl, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_nextKeys = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();
        internal static HashSet<string> s_nextButtons = new HashSet<string>(), s_buttons = new HashSet<string>();
        internal static Dictionary<string, float> s_axes = new Dictionary<string, float>();

        internal static void Reset() { s_nextKeys.Clear(); s_keys.Clear(); s_nextButtons.Clear(); s_buttons.Clear(); s_axes.Clear(); }

        internal static void BeginFrame()
        {
            s_keys = new HashSet<KeyCode>(s_nextKeys); s_nextKeys.Clear();
            s_buttons = new HashSet<string>(s_nextButtons); s_nextButtons.Clear();
        }

        internal static void EndFrame() { s_keys.Clear(); s_buttons.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetButtonDown(string button) { return s_buttons.Contains(button); }

        public static float GetAxis(string axis)
        {
            float v;
            return s_axes.TryGetValue(axis, out v) ? v : 0;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        /// <summary>
        /// Only sets the flag that the host's loop checks. Unity closes the player, and ignores the
        /// call in the editor.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields. Unity's Screen.width and height are read-only and
        /// report the real screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }
}
