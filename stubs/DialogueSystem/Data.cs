// Stand-in for the Dialogue System's data (namespace PixelCrushers.DialogueSystem): a database of
// actors, items and conversations, each a list of name/value fields, with the lookups the scripts
// use, and the emphasis settings of [em1]..[em4] tags.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public enum CharacterType { PC, NPC }

    /// <summary>
    /// This Field has no type, so every value is kept and compared as text, unlike the Dialogue
    /// System's Field, which also holds a FieldType.
    /// </summary>
    public class Field
    {
        public string title;
        public string value;
        public Field(string title, string value) { this.title = title; this.value = value; }
    }

    public class Asset
    {
        public int id;
        public List<Field> fields = new List<Field>();

        public string Name { get { return LookupValue("Name"); } }

        public string LookupValue(string title)
        {
            Field f = fields.FirstOrDefault(x => x.title == title);
            return f == null ? null : f.value;
        }

        public int LookupInt(string title)
        {
            int v;
            return int.TryParse(LookupValue(title), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        public bool LookupBool(string title)
        {
            string v = LookupValue(title);
            return v != null && v.Trim().ToLowerInvariant() == "true";
        }
    }

    public class Actor : Asset
    {
        public bool IsPlayer { get { return LookupBool("IsPlayer"); } }
    }

    public class Item : Asset { }

    public class Link
    {
        /// <summary>
        /// Only the destination entry is held; the Dialogue System's Link also names origin and
        /// destination conversations, so a link here can't lead into another conversation.
        /// </summary>
        public int destinationDialogueID;
        public Link(int destination) { destinationDialogueID = destination; }
    }

    public class DialogueEntry : Asset
    {
        public List<Link> outgoingLinks = new List<Link>();
        public string Title { get { return LookupValue("Title"); } }
        public int ActorID { get { return LookupInt("Actor"); } }
        public string DialogueText { get { return LookupValue("Dialogue Text") ?? ""; } }
        public string Sequence { get { return LookupValue("Sequence") ?? ""; } }
        public string conditionsString { get { return LookupValue("Conditions") ?? ""; } }
        public string userScript { get { return LookupValue("Script") ?? ""; } }
    }

    public class Conversation : Asset
    {
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();
        public string Title { get { return LookupValue("Title"); } }
        public int ActorID { get { return LookupInt("Actor"); } }
        public int ConversantID { get { return LookupInt("Conversant"); } }
        public DialogueEntry GetDialogueEntry(int entryID) { return dialogueEntries.FirstOrDefault(e => e.id == entryID); }
    }

    public class EmphasisSetting
    {
        public Color color;
        public EmphasisSetting(Color color) { this.color = color; }
    }

    public class DialogueDatabase
    {
        public List<Actor> actors = new List<Actor>();
        public List<Item> items = new List<Item>();
        public List<Conversation> conversations = new List<Conversation>();
        public EmphasisSetting[] emphasisSettings =
        {
            new EmphasisSetting(Color.white), new EmphasisSetting(Color.red), new EmphasisSetting(Color.green), new EmphasisSetting(Color.blue)
        };

        public Actor GetActor(int id) { return actors.FirstOrDefault(a => a.id == id); }
        public Item GetItem(string name) { return items.FirstOrDefault(i => i.Name == name); }
        public Conversation GetConversation(string title) { return conversations.FirstOrDefault(c => c.Title == title); }
        public Conversation GetConversation(int id) { return conversations.FirstOrDefault(c => c.id == id); }

        public CharacterType GetCharacterType(int actorID)
        {
            Actor a = GetActor(actorID);
            return a != null && a.IsPlayer ? CharacterType.PC : CharacterType.NPC;
        }
    }

    public static class Tools
    {
        public static bool ApproximatelyZero(float x) { return Mathf.Abs(x) < 0.0001f; }
    }

    public static class DialogueDebug
    {
        public const string Prefix = "Dialogue System";
        public static bool LogInfo = false;
        public static bool LogWarnings = true;
    }
}

namespace PixelCrushers.DialogueSystem.UnityGUI
{
    /// <summary>The Unity GUI part of the Dialogue System: the scripts name its namespace only.</summary>
    internal static class UnityGUIControls { }
}
