// Stand-in for the Dialogue System's Lua environment over the MoonSharp interpreter: the Actor,
// Item and Variable tables, conditions and scripts, the persistent data that carries them across a
// level load, and DialogueTime (which stops while the Dialogue System is paused).
using System.Collections.Generic;
using System.Globalization;
using MoonSharp.Interpreter;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        private static Script s_env;

        public class Result
        {
            private DynValue m_value;
            public Result(DynValue value) { m_value = value ?? DynValue.Nil; }
            public bool AsBool { get { return m_value.Type == DataType.Number ? m_value.Number != 0 : m_value.CastToBool() && !(m_value.Type == DataType.String && m_value.String.ToLowerInvariant() == "false"); } }
            public int AsInt { get { double? n = m_value.CastToNumber(); return n.HasValue ? (int)n.Value : 0; } }
        }

        internal static Script Environment
        {
            get { if (s_env == null) Initialize(); return s_env; }
        }

        static Lua()
        {
            // MoonSharp takes any UnityEngine type for the real engine and reports that it can't
            // reach Unity's Resources; its file-system loader is the one used here.
            System.IO.TextWriter output = System.Console.Out;
            System.Console.SetOut(System.IO.TextWriter.Null);
            try { Script.DefaultOptions.ScriptLoader = new MoonSharp.Interpreter.Loaders.FileSystemScriptLoader(); }
            finally { System.Console.SetOut(output); }
        }

        /// <summary>A new, empty environment.</summary>
        internal static void Initialize()
        {
            s_env = new Script(CoreModules.Preset_SoftSandbox);
            foreach (string t in new[] { "Actor", "Item", "Variable" }) s_env.Globals[t] = new Table(s_env);
        }

        /// <summary>Adds the actors and items the environment doesn't hold yet; the others keep their values.</summary>
        internal static void AddDatabase(DialogueDatabase db)
        {
            if (db == null) return;
            // Actor and item names become table keys as they are, unlike DialogueLua in the
            // Dialogue System, which turns spaces and hyphens in names into underscores.
            foreach (Actor a in db.actors)
                if (Environment.Globals.Get("Actor").Table.Get(a.Name).IsNil()) s_env.Globals.Get("Actor").Table[a.Name] = AssetTable(a);
            foreach (Item i in db.items)
                if (Environment.Globals.Get("Item").Table.Get(i.Name).IsNil()) s_env.Globals.Get("Item").Table[i.Name] = AssetTable(i);
        }

        private static Table AssetTable(Asset asset)
        {
            Table t = new Table(s_env);
            foreach (Field f in asset.fields) t[f.title] = Parse(f.value);
            return t;
        }

        private static DynValue Parse(string value)
        {
            double n;
            if (value == null) return DynValue.Nil;
            if (value.ToLowerInvariant() == "true" || value.ToLowerInvariant() == "false") return DynValue.NewBoolean(value.ToLowerInvariant() == "true");
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out n)) return DynValue.NewNumber(n);
            return DynValue.NewString(value);
        }

        /// <summary>
        /// A Lua error in the code escapes Run and IsTrue here, whereas the Dialogue System's
        /// Lua.Run logs it and returns no result unless exceptions are allowed.
        /// </summary>
        public static Result Run(string code) { return new Result(string.IsNullOrWhiteSpace(code) ? DynValue.Nil : Environment.DoString(code)); }

        public static bool IsTrue(string condition) { return string.IsNullOrWhiteSpace(condition) || Run("return " + condition).AsBool; }

        internal static Table Subtable(string table, string key)
        {
            Table parent = Environment.Globals.Get(table).Table;
            if (parent.Get(key).Type != DataType.Table) parent[key] = new Table(s_env);
            return parent.Get(key).Table;
        }
    }

    public static class DialogueLua
    {
        public static void SetVariable(string variable, object value) { Lua.Environment.Globals.Get("Variable").Table[variable] = DynValue.FromObject(Lua.Environment, value); }
        public static Lua.Result GetVariable(string variable) { return new Lua.Result(Lua.Environment.Globals.Get("Variable").Table.Get(variable)); }
        public static void SetActorField(string actor, string field, object value) { Lua.Subtable("Actor", actor)[field] = DynValue.FromObject(Lua.Environment, value); }
        public static Lua.Result GetActorField(string actor, string field) { return new Lua.Result(Lua.Subtable("Actor", actor).Get(field)); }
    }

    /// <summary>Records the Lua tables before a level is unloaded and applies them after it loads.</summary>
    public static class PersistentDataManager
    {
        private static List<KeyValuePair<string[], DynValue>> s_record;

        public static void Record()
        {
            s_record = new List<KeyValuePair<string[], DynValue>>();
            foreach (string t in new[] { "Actor", "Item", "Variable" })
                foreach (TablePair p in Lua.Environment.Globals.Get(t).Table.Pairs)
                {
                    if (p.Value.Type != DataType.Table) { s_record.Add(new KeyValuePair<string[], DynValue>(new[] { t, p.Key.ToPrintString() }, p.Value)); continue; }
                    foreach (TablePair f in p.Value.Table.Pairs)
                        if (f.Value.Type != DataType.Table) s_record.Add(new KeyValuePair<string[], DynValue>(new[] { t, p.Key.ToPrintString(), f.Key.ToPrintString() }, f.Value));
                }
        }

        // Nothing in this project reacts to a level being unloaded.
        public static void LevelWillBeUnloaded() { }

        public static void Apply()
        {
            if (s_record == null) return;
            foreach (var r in s_record)
            {
                if (r.Key.Length == 2) Lua.Environment.Globals.Get(r.Key[0]).Table[r.Key[1]] = r.Value;
                else Lua.Subtable(r.Key[0], r.Key[1])[r.Key[2]] = r.Value;
            }
        }
    }

    public static class DialogueTime
    {
        private static float s_pausedTotal, s_pauseStart;
        public static bool IsPaused { get; private set; }
        public static float time { get { return (IsPaused ? s_pauseStart : Time.realtimeSinceStartup) - s_pausedTotal; } }

        internal static void Reset() { s_pausedTotal = s_pauseStart = 0; IsPaused = false; }

        internal static void SetPaused(bool value)
        {
            if (value == IsPaused) return;
            if (value) s_pauseStart = Time.realtimeSinceStartup;
            else s_pausedTotal += Time.realtimeSinceStartup - s_pauseStart;
            IsPaused = value;
        }
    }
}
