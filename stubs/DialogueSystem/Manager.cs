// Stand-in for the Dialogue System's runtime: the Dialogue Manager object, the DialogueManager
// façade that runs conversations (lines shown on the dialogue UI for a time from their length,
// cancel key, response menu, Lua conditions and scripts, the conversation messages), alerts and
// barks, the sequencer with its SendMessage and SequencerCommand classes found by name,
// LevelManager, and the Usable/Selector pair.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class InputTrigger
    {
        public KeyCode key;
        public InputTrigger(KeyCode key) { this.key = key; }
    }

    public class InputSettings
    {
        /// <summary>
        /// No key cancels a line by default here, so Tick skips nothing until a key is set; the
        /// Dialogue System's InputSettings default the cancel key to Escape.
        /// </summary>
        public InputTrigger cancel = new InputTrigger(KeyCode.None);
    }

    public class DisplaySettings
    {
        public GameObject dialogueUI;
        public InputSettings inputSettings = new InputSettings();
    }

    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase;
        public DisplaySettings displaySettings = new DisplaySettings();

        private void Awake() { DialogueManager.Initialize(this); }

        private void Update() { DialogueManager.Tick(); }
    }

    public static class DialogueManager
    {
        private class ActiveConversation
        {
            public Conversation conversation;
            public Transform actor, conversant;
            public DialogueEntry entry;
            public Subtitle subtitle;
            public float lineEnd;
            public bool waitingForResponse;
        }

        private static DialogueSystemController s_controller;
        private static ActiveConversation s_active;
        private static AbstractDialogueUI s_subscribedUI;
        private static List<KeyValuePair<IBarkUI, Transform[]>> s_barks = new List<KeyValuePair<IBarkUI, Transform[]>>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void RegisterReset()
        {
            Engine.Resetting += () =>
            {
                s_controller = null; s_active = null; s_subscribedUI = null; s_barks.Clear();
                MasterDatabase = null; LastConversationStarted = null;
                Lua.Initialize(); DialogueTime.Reset();
            };
        }

        public static DialogueDatabase MasterDatabase { get; private set; }
        public static string LastConversationStarted { get; private set; }
        public static bool IsConversationActive { get { return s_active != null && s_controller != null; } }
        public static DialogueSystemController Instance { get { return s_controller; } }

        private static AbstractDialogueUI UI
        {
            get
            {
                if (s_controller == null) return null;
                GameObject go = s_controller.displaySettings.dialogueUI;
                AbstractDialogueUI ui = go != null ? go.GetComponent<AbstractDialogueUI>() : UnityEngine.Object.FindObjectOfType<AbstractDialogueUI>();
                if (ui != null && ui != s_subscribedUI) { ui.SelectedResponseHandler += OnSelectedResponse; s_subscribedUI = ui; }
                return ui;
            }
        }

        internal static void Initialize(DialogueSystemController controller)
        {
            s_controller = controller;
            s_active = null;
            s_barks.Clear();
            MasterDatabase = controller.initialDatabase ?? new DialogueDatabase();
            // The Lua environment outlives a level, as the Dialogue Manager does in Unity.
            Lua.AddDatabase(MasterDatabase);
        }

        public static void StartConversation(string title) { StartConversation(title, null, null, -1); }
        public static void StartConversation(string title, Transform actor, Transform conversant) { StartConversation(title, actor, conversant, -1); }

        public static void StartConversation(string title, Transform actor, Transform conversant, int initialDialogueEntryID)
        {
            Conversation c = MasterDatabase == null ? null : MasterDatabase.GetConversation(title);
            if (c == null) { Debug.LogWarning(DialogueDebug.Prefix + ": conversation '" + title + "' not found"); return; }
            if (IsConversationActive) StopConversation();
            s_active = new ActiveConversation
            {
                conversation = c,
                actor = actor != null ? actor : FindActor(c.ActorID),
                conversant = conversant != null ? conversant : FindActor(c.ConversantID)
            };
            LastConversationStarted = title;
            ActiveConversation a = s_active;
            Notify(a, "OnConversationStart", null);
            if (s_active != a) return;
            if (UI != null) UI.Open();
            DialogueEntry first = initialDialogueEntryID >= 0 ? c.GetDialogueEntry(initialDialogueEntryID) : (c.GetDialogueEntry(0) ?? c.dialogueEntries.FirstOrDefault());
            if (first == null) StopConversation();
            else GoTo(a, first);
        }

        private static Transform FindActor(int actorID)
        {
            Actor actor = MasterDatabase.GetActor(actorID);
            GameObject go = actor == null ? null : GameObject.Find(actor.Name);
            return go == null ? null : go.transform;
        }

        /// <summary>Sends a message to the actor, the conversant, the Dialogue Manager and an extra one
        /// (a line's speaker): the Subtitle for a line, else the other participant.</summary>
        private static void Notify(ActiveConversation a, string message, Subtitle line)
        {
            var sent = new HashSet<GameObject>();
            Transform[] targets = { a.actor, a.conversant, s_controller == null ? null : s_controller.transform, line == null ? null : line.speakerInfo.transform };
            for (int i = 0; i < targets.Length; i++)
            {
                if (targets[i] == null || !sent.Add(targets[i].gameObject)) continue;
                object arg = line != null ? (object)line : i == 0 ? a.conversant : a.actor;
                targets[i].gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static CharacterInfo Info(ActiveConversation a, int actorID)
        {
            Actor actor = MasterDatabase.GetActor(actorID);
            Transform t = actorID == a.conversation.ActorID ? a.actor : actorID == a.conversation.ConversantID ? a.conversant : FindActor(actorID);
            return new CharacterInfo { Name = actor == null ? "" : actor.Name, transform = t, characterType = MasterDatabase.GetCharacterType(actorID) };
        }

        private static Subtitle MakeSubtitle(ActiveConversation a, DialogueEntry entry)
        {
            int listener = entry.ActorID == a.conversation.ActorID ? a.conversation.ConversantID : a.conversation.ActorID;
            return new Subtitle
            {
                speakerInfo = Info(a, entry.ActorID),
                listenerInfo = Info(a, listener),
                formattedText = FormattedText.Parse(entry.DialogueText, MasterDatabase.emphasisSettings)
            };
        }

        private static void GoTo(ActiveConversation a, DialogueEntry entry)
        {
            a.entry = entry;
            a.waitingForResponse = false;
            Lua.Run(entry.userScript);
            Subtitle s = MakeSubtitle(a, entry);
            a.lineEnd = DialogueTime.time;
            if (s.formattedText.text.Length > 0)
            {
                a.subtitle = s;
                Notify(a, "OnConversationLine", s);
                if (s_active != a) return;
                if (UI != null) UI.ShowSubtitle(s);
                // The line lasts a fixed Max(2, length / 30) seconds, so 90 characters give 3
                // seconds and 30 give 2. The Dialogue Manager instead reads its minimum seconds
                // and characters per second from its subtitle settings.
                a.lineEnd += Mathf.Max(2f, s.formattedText.text.Length / 30f);
            }
            Sequencer.Play(entry.Sequence, s.speakerInfo.transform, s.listenerInfo.transform);
            // An entry without text, such as START, goes straight on.
            if (s.formattedText.text.Length == 0 && s_active == a && a.entry == entry) Advance(a);
        }

        private static void Advance(ActiveConversation a)
        {
            List<DialogueEntry> next = a.entry.outgoingLinks
                .Select(l => a.conversation.GetDialogueEntry(l.destinationDialogueID))
                .Where(e => e != null && Lua.IsTrue(e.conditionsString)).ToList();
            List<DialogueEntry> npc = next.Where(e => MasterDatabase.GetCharacterType(e.ActorID) == CharacterType.NPC).ToList();
            if (npc.Count > 0) GoTo(a, npc[0]);
            else if (next.Count == 0) StopConversation();
            else if (next.Count == 1) GoTo(a, next[0]);
            else
            {
                a.waitingForResponse = true;
                Response[] responses = next.Select(e => new Response { destinationEntry = e, formattedText = FormattedText.Parse(e.DialogueText, MasterDatabase.emphasisSettings) }).ToArray();
                if (UI != null) UI.ShowResponses(a.subtitle, responses, 0);
            }
        }

        private static void OnSelectedResponse(object sender, SelectedResponseEventArgs e)
        {
            if (!IsConversationActive || !s_active.waitingForResponse || e.response == null) return;
            UI.HideResponses();
            GoTo(s_active, e.response.destinationEntry);
        }

        internal static void Tick()
        {
            ActiveConversation a = s_active;
            if (a != null && !a.waitingForResponse)
            {
                KeyCode cancel = s_controller.displaySettings.inputSettings.cancel.key;
                bool skip = cancel != KeyCode.None && Input.GetKeyDown(cancel);
                if (skip || DialogueTime.time >= a.lineEnd) Advance(a);
            }
            foreach (var bark in s_barks.ToArray())
            {
                if (bark.Key.IsPlaying) continue;
                s_barks.Remove(bark);
                if (bark.Value[0] != null) bark.Value[0].BroadcastMessage("OnBarkEnd", bark.Value[1], SendMessageOptions.DontRequireReceiver);
            }
        }

        public static void StopConversation()
        {
            ActiveConversation a = s_active;
            if (a == null) return;
            s_active = null;
            if (UI != null) UI.Close();
            Notify(a, "OnConversationEnd", null);
        }

        public static void ShowAlert(string message) { ShowAlert(message, 5f); }

        public static void ShowAlert(string message, float duration)
        {
            if (UI != null) UI.ShowAlert(message, duration);
        }

        public static void Bark(string conversationTitle, Transform speaker) { Bark(conversationTitle, speaker, null); }

        public static void Bark(string conversationTitle, Transform speaker, Transform listener)
        {
            Conversation c = MasterDatabase == null ? null : MasterDatabase.GetConversation(conversationTitle);
            IBarkUI barkUI = speaker == null ? null : speaker.GetComponentInChildren<IBarkUI>();
            if (c == null || barkUI == null) { Debug.LogWarning(DialogueDebug.Prefix + ": can't bark '" + conversationTitle + "'"); return; }
            DialogueEntry start = c.GetDialogueEntry(0) ?? c.dialogueEntries.First();
            List<DialogueEntry> lines = start.outgoingLinks.Select(l => c.GetDialogueEntry(l.destinationDialogueID))
                .Where(e => e != null && Lua.IsTrue(e.conditionsString)).ToList();
            if (lines.Count == 0) return;
            DialogueEntry line = lines[UnityEngine.Random.Range(0, lines.Count)];
            Lua.Run(line.userScript);
            ActiveConversation a = new ActiveConversation { conversation = c, actor = speaker, conversant = listener };
            barkUI.Bark(MakeSubtitle(a, line));
            s_barks.Add(new KeyValuePair<IBarkUI, Transform[]>(barkUI, new[] { speaker, listener }));
        }

        public static void Pause() { DialogueTime.SetPaused(true); }
        public static void Unpause() { DialogueTime.SetPaused(false); }
    }

    /// <summary>Plays "Cmd(args); Cmd(args)@seconds" sequences.</summary>
    internal static class Sequencer
    {
        internal static void Play(string sequence, Transform speaker, Transform listener)
        {
            if (string.IsNullOrWhiteSpace(sequence)) return;
            foreach (string raw in sequence.Split(';'))
            {
                string cmd = raw.Trim();
                if (cmd.Length == 0) continue;
                float delay = 0;
                int at = cmd.LastIndexOf(")@");
                // Only an "@seconds" suffix is read; the Dialogue System's "@Message(...)" timing
                // and "->Message(...)" are not handled.
                if (at > 0) { delay = float.Parse(cmd.Substring(at + 2), System.Globalization.CultureInfo.InvariantCulture); cmd = cmd.Substring(0, at + 1); }
                int open = cmd.IndexOf('(');
                string name = cmd.Substring(0, open).Trim();
                string[] args = cmd.Substring(open + 1, cmd.LastIndexOf(')') - open - 1).Split(',').Select(s => s.Trim()).ToArray();
                if (delay > 0) Engine.Schedule(delay, null, () => Run(name, args, speaker, listener));
                else Run(name, args, speaker, listener);
            }
        }

        private static Transform Subject(string spec, Transform speaker, Transform listener)
        {
            if (string.IsNullOrEmpty(spec) || spec == "speaker") return speaker;
            if (spec == "listener") return listener;
            GameObject go = GameObject.Find(spec);
            return go == null ? null : go.transform;
        }

        private static void Run(string name, string[] args, Transform speaker, Transform listener)
        {
            // Only SendMessage is played here. None and Delay do nothing, so Delay doesn't
            // lengthen a line, and any other name must be a SequencerCommand class. The Dialogue
            // System's sequencer has its own Camera, Animation, Audio and other built-in commands.
            if (name == "None" || name == "Delay") return;
            if (name == "SendMessage")
            {
                Transform target = Subject(args.Length > 2 ? args[2] : null, speaker, listener);
                string value = args.Length > 1 && args[1].Length > 0 ? args[1] : null;
                if (target == null) Debug.LogWarning(DialogueDebug.Prefix + ": SendMessage target not found: " + string.Join(",", args));
                else if (args.Length > 3 && args[3] == "broadcast") target.gameObject.BroadcastMessage(args[0], value, SendMessageOptions.DontRequireReceiver);
                else target.gameObject.SendMessage(args[0], value, SendMessageOptions.DontRequireReceiver);
                return;
            }
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(asm => asm.GetType("PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommand" + name)).FirstOrDefault(t => t != null);
            DialogueSystemController host = DialogueManager.Instance;
            if (type == null || host == null) { Debug.LogWarning(DialogueDebug.Prefix + ": unknown sequencer command " + name); return; }
            SequencerCommands.SequencerCommand command = (SequencerCommands.SequencerCommand)host.gameObject.AddComponent(type);
            command.Initialize(args);
        }
    }

    public class LevelManager : MonoBehaviour
    {
        /// <summary>Loads a level, carrying the Lua state across it.</summary>
        public void LoadLevel(string levelName)
        {
            PersistentDataManager.Record();
            PersistentDataManager.LevelWillBeUnloaded();
            Application.LoadLevel(levelName);
            PersistentDataManager.Apply();
        }
    }

    /// <summary>Starts a conversation when its object starts.</summary>
    public class ConversationTrigger : MonoBehaviour
    {
        public string conversation;
        /// <summary>
        /// Always starts at Start with no actor or conversant, unlike the Dialogue System's
        /// ConversationTrigger, which waits for its chosen trigger event (OnUse by default) and can
        /// set both.
        /// </summary>
        private void Start() { DialogueManager.StartConversation(conversation); }
    }

    public class Usable : MonoBehaviour
    {
        public string overrideName;
        public string overrideUseMessage;
        public float maxUseDistance = 5f;

        public virtual string GetName() { return string.IsNullOrEmpty(overrideName) ? name : overrideName; }
    }

    public delegate void SelectedUsableObjectDelegate(Usable usable);

    public class Selector : MonoBehaviour
    {
        public event SelectedUsableObjectDelegate SelectedUsableObject;
        public event SelectedUsableObjectDelegate DeselectedUsableObject;
        public float maxSelectionDistance = 30f;
        public LayerMask layerMask = -1;
        public string useButton = "Fire2";
        public Vector3 CustomPosition { get; set; }

        private Usable m_usable;

        private void Update()
        {
            if (Camera.main == null) return;
            RaycastHit hit;
            Usable found = null;
            // Always casts from CustomPosition, unlike the Dialogue System's Selector, which by
            // its selectAt setting can also aim at the screen centre or the mouse.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(CustomPosition), out hit, maxSelectionDistance, layerMask))
                found = hit.collider.GetComponent<Usable>();
            if (found != m_usable)
            {
                if (m_usable != null && DeselectedUsableObject != null) DeselectedUsableObject(m_usable);
                m_usable = found;
                if (found != null && SelectedUsableObject != null) SelectedUsableObject(found);
            }
            // Only the use button is read; the Dialogue System's Selector also takes a use key.
            if (m_usable != null && hit.distance <= m_usable.maxUseDistance && Input.GetButtonDown(useButton))
                m_usable.gameObject.BroadcastMessage("OnUse", transform, SendMessageOptions.DontRequireReceiver);
        }
    }
}

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public abstract class SequencerCommand : MonoBehaviour
    {
        private string[] m_parameters = new string[0];

        internal void Initialize(string[] parameters) { m_parameters = parameters; }

        public string GetParameter(int i, string defaultValue = null)
        {
            return i < m_parameters.Length && m_parameters[i].Length > 0 ? m_parameters[i] : defaultValue;
        }

        protected void Stop() { Destroy(this); }
    }
}
