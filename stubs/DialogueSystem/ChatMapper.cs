// Stand-in for the Dialogue System's Chat Mapper XML project: the shape that ChatMapperTools reads
// and writes (title, version, author; actors, items and conversations with entries and links, each
// with name/value fields), and its conversion to a DialogueDatabase.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PixelCrushers.DialogueSystem.ChatMapper
{
    public class ChatMapperProject
    {
        public class NameValue
        {
            [XmlAttribute] public string Name;
            [XmlAttribute] public string Value;
        }

        public class Asset
        {
            [XmlAttribute] public int ID;
            [XmlElement("Field")] public List<NameValue> Fields = new List<NameValue>();
        }

        public class LinkTo
        {
            [XmlAttribute] public int To;
        }

        public class Entry : Asset
        {
            [XmlElement("Link")] public List<LinkTo> Links = new List<LinkTo>();
        }

        public class ConversationAsset : Asset
        {
            [XmlElement("Entry")] public List<Entry> Entries = new List<Entry>();
        }

        [XmlAttribute] public string Title;
        [XmlAttribute] public string Version;
        [XmlAttribute] public string Author;
        [XmlArrayItem("Actor")] public List<Asset> Actors = new List<Asset>();
        [XmlArrayItem("Item")] public List<Asset> Items = new List<Asset>();
        [XmlArrayItem("Conversation")] public List<ConversationAsset> Conversations = new List<ConversationAsset>();

        private static T Convert<T>(Asset source) where T : DialogueSystem.Asset, new()
        {
            T asset = new T { id = source.ID };
            asset.fields = source.Fields.Select(f => new Field(f.Name, f.Value)).ToList();
            return asset;
        }

        public DialogueDatabase ToDialogueDatabase()
        {
            DialogueDatabase db = new DialogueDatabase();
            db.actors = Actors.Select(Convert<Actor>).ToList();
            db.items = Items.Select(Convert<Item>).ToList();
            foreach (ConversationAsset c in Conversations)
            {
                Conversation conversation = Convert<Conversation>(c);
                foreach (Entry e in c.Entries)
                {
                    DialogueEntry entry = Convert<DialogueEntry>(e);
                    // Each link keeps only its destination entry ID, read as an entry of the same
                    // conversation; the Dialogue System's own Link also records origin and
                    // destination conversation IDs.
                    entry.outgoingLinks = e.Links.Select(l => new Link(l.To)).ToList();
                    conversation.dialogueEntries.Add(entry);
                }
                db.conversations.Add(conversation);
            }
            return db;
        }
    }
}
