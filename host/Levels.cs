/*
 * Builds each playable level as a tree of GameObjects created in code. Register names layers 8 and
 * 9 and hands the four level builders to Engine by name. Each builder first calls Interface for
 * the shared canvas, dialogue UI, Dialogue Manager, sounds and inventory, then adds a Player and
 * the level's own objects. The helpers Obj, Ui, Label and Box create objects in their parent's
 * local space, so nested positions add up. The dialogue database is read from Dialogue.xml beside
 * the executable on the first Interface call and kept in s_database for later levels.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.ChatMapper;
using PixelCrushers.DialogueSystem.Examples;

/// <summary>
/// The Unity player's part: the levels that the scripts load, built out of the game's own classes
/// with the names the scripts look up. Units are the sprites' pixels: a character is 128 tall.
/// </summary>
public static class Levels
{
    /// <summary>
    /// The order is shared with Definitions and with the indices used in Office. Character(i) takes
    /// both its actor name and its sprite definition from index i. Index 0 is the one that gets
    /// BallantineAnimsHandler and the full set of ending clips, and index 1 gets only the Ending
    /// and EndingIdle clips.
    /// </summary>
    public static readonly string[] Characters = { "Mr. Ballantine", "Rovensky", "Jerome", "Eva", "Georges Sopkowski", "Jan Ohlsen", "Jefferson Keen" };
    /// <summary>
    /// Must stay parallel to Characters. Entry i is created with Activator.CreateInstance and cast
    /// to tk2dDataDefinition, so each type needs a parameterless constructor and must derive from
    /// that class.
    /// </summary>
    private static readonly Type[] Definitions = { typeof(Ballantine_SpritesDef), typeof(Rovensky_SpritesDef), typeof(Jerome_SpritesDef), typeof(Eva_SpritesDef), typeof(GeorgesSopkowski_SpritesDef), typeof(JanOhlsen_SpritesDef), typeof(JeffersonKeen_SpritesDef) };
    /// <summary>
    /// Each name becomes a child AudioSource, with a clip of that name, under the SoundManager
    /// object that Interface creates for every level.
    /// </summary>
    private static readonly string[] Sounds = { "Office", "Typing", "Final1", "Final2", "FinalHit", "Gunshotsimple", "Gunclick", "ElevatorDing", "Browse", "Select", "Scrub" };

    /// <summary>
    /// Built from AppContext.BaseDirectory, so the file is found beside the executable whatever the
    /// working directory is.
    /// </summary>
    public static string DatabasePath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Dialogue.xml"); } }
    /// <summary>
    /// Null until the first Interface call. It is static, so it outlives each level's objects.
    /// </summary>
    private static DialogueDatabase s_database;

    /// <summary>
    /// Must run before any level loads; Program.Main calls it before Application.LoadLevel. Layer 8
    /// is given to the player and its camera, and layer 9 to every trigger box.
    /// </summary>
    public static void Register()
    {
        LayerMask.SetLayerName(8, "Player");
        LayerMask.SetLayerName(9, "Events");
        Engine.RegisterLevel("Fire", Fire);
        Engine.RegisterLevel("Office", Office);
        Engine.RegisterLevel("Cave", Cave);
        Engine.RegisterLevel("Fire Final", FireFinal);
    }

    /// <summary>
    /// The constructor adds the components in the given order. SetParent with worldPositionStays
    /// false, followed by localPosition, makes position relative to the parent, or to the world
    /// when parent is null. For example, the Fire level's Crate at (40,0,0) under "Burning room" at
    /// (0,0,200) lands at (40,0,200).
    /// </summary>
    private static GameObject Obj(string name, Transform parent, Vector3 position, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// RectTransform comes first, so it is in place before any UI component is added. Every UI
    /// object sits at its parent's origin.
    /// </summary>
    private static GameObject Ui(string name, Transform parent, params Type[] types)
    {
        return Obj(name, parent, Vector3.zero, new[] { typeof(RectTransform) }.Concat(types).ToArray());
    }

    /// <summary>
    /// Text is added right after the RectTransform, then any extra types. The Text is returned, so
    /// callers reach the object through its gameObject.
    /// </summary>
    private static Text Label(string name, Transform parent, string text, Color color, params Type[] types)
    {
        Text t = Ui(name, parent, new[] { typeof(Text) }.Concat(types).ToArray()).GetComponent<Text>();
        t.text = text;
        t.color = color;
        return t;
    }

    /// <summary>
    /// A trigger box also moves its object to layer 9, "Events". Solid boxes leave the layer
    /// unchanged, which lets the player keep layer 8. Program.GoTo stops 70 short only in front of
    /// non-trigger colliders.
    /// </summary>
    private static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        if (trigger) g.layer = 9;
        return box;
    }

    /// <summary>
    /// g must already carry a CanvasGroup. Alpha 0 is below the 0.01 threshold that Program.Visible
    /// treats as hidden.
    /// </summary>
    private static void Hidden(GameObject g) { g.GetComponent<CanvasGroup>().alpha = 0; }

    private static SoundManager SoundManager(string name, bool ambience, params string[] sounds)
    {
        GameObject g = Obj(name, null, Vector3.zero, typeof(SoundManager));
        foreach (string s in sounds)
        {
            AudioSource source = Obj(s, g.transform, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
            source.clip = new AudioClip(s);
            // Plays on awake only when ambience is true and the clip is Office, Typing or Wind.
            // Office passes true, so Office and Typing start. Cave's "Ambiance" manager passes
            // true with Wind. The other levels pass false, so nothing starts by itself.
            source.playOnAwake = ambience && (s == "Office" || s == "Typing" || s == "Wind");
            // Whatever starts on awake loops, and so do Final1 and Final2. Sounds such as Gunclick
            // or Scrub play once.
            source.loop = source.playOnAwake || s == "Final1" || s == "Final2";
        }
        return g.GetComponent<SoundManager>();
    }

    /// <summary>Canvas, dialogue UI, Dialogue Manager, sounds, inventory and cleaning: every level's.</summary>
    private static DialogueDatabase Interface(bool office = false)
    {
        // The root canvas is sized to the current screen in pixels.
        GameObject canvas = Ui("Canvas", null, typeof(Canvas), typeof(CanvasManager));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        Transform c = canvas.transform;
        GameObject hud = Ui("SelectorHUD", c, typeof(CanvasGroup));
        // The HUD texts start empty, so Program.Screen lists them only once something fills them.
        foreach (string n in new[] { "Name", "Line", "Action", "ActionWithItem" }) Label(n, hud.transform, "", Color.white);
        Ui("BG", hud.transform, typeof(Image));
        Hidden(Label("Pause", c, "PAUSE   [Esc] Resume   [Q] Quit   [R] Restart", Color.white, typeof(CanvasGroup)).gameObject);
        GameObject fade = Ui("Fade", c, typeof(CanvasGroup), typeof(Image));
        fade.GetComponent<Image>().color = Color.black;
        Hidden(fade);
        // Date and "Next day" have a fully transparent colour, so Program.Screen skips them
        // whatever their text.
        Label("Date", c, "", Color.clear);
        Label("Clock", c, "", Color.white, typeof(CanvasGroup));
        GameObject results = Ui("Results", c, typeof(CanvasGroup));
        Hidden(results);
        foreach (string n in new[] { "End of day", "Total_amount", "Remaining_amount", "Tasks_amount", "Speed_amount", "Extra_amount", "Day_amount" }) Label(n, results.transform, "", Color.white);
        Label("Next day", results.transform, "[Enter] Next day", Color.clear);
        Hidden(Label("Cleaning", c, "[LMB] Scrub   [Esc] Stop", Color.white, typeof(CanvasGroup)).gameObject);
        Ui("Cinematic", c, typeof(Animator));
        // CursorHandler sets this text itself on Awake, to "+" or "( + )".
        Label("Cursor", c, "+", Color.white, typeof(CursorHandler));
        Label("Inventory", c, "", Color.white, typeof(CanvasGroup), typeof(InventoryUI));

        // The dialogue UI is a separate root, not a child of Canvas.
        GameObject ui = Ui("Dialogue UI", null, typeof(CanvasGroup), typeof(LantemexDialogueUI));
        GameObject panel = Ui("Dialogue Panel", ui.transform, typeof(CanvasGroup));
        GameObject alert = Ui("Alert", ui.transform, typeof(CanvasGroup), typeof(LantemexFader));
        LantemexDialogueUI dialogueUI = ui.GetComponent<LantemexDialogueUI>();
        // The NPC subtitle, PC subtitle and response menu each get their own holder under the
        // panel, with a Text named "Line" inside it.
        dialogueUI.dialogue = new LantemexDialogueControls
        {
            panel = panel.GetComponent<CanvasGroup>(),
            npcSubtitle = new LantemexSubtitleControls { line = Label("Line", Ui("NPC Subtitle", panel.transform).transform, "", Color.white) },
            pcSubtitle = new LantemexSubtitleControls { line = Label("Line", Ui("PC Subtitle", panel.transform).transform, "", Color.white) },
            responseMenu = new LantemexResponseMenuControls { line = Label("Line", Ui("Responses", panel.transform).transform, "", Color.white) }
        };
        // The alert's Line has its own CanvasGroup and LantemexFader besides the alert panel's.
        dialogueUI.alert = new LantemexAlertControls
        {
            panel = alert.GetComponent<CanvasGroup>(),
            line = Label("Line", alert.transform, "", Color.white, typeof(CanvasGroup), typeof(LantemexFader)),
            background = Ui("BG", alert.transform, typeof(Image)).GetComponent<Image>()
        };
        DialogueSystemController manager = Obj("Dialogue Manager", null, Vector3.zero, typeof(DialogueSystemController)).GetComponent<DialogueSystemController>();
        // Read once, at the first level; the database is data that no level changes.
        manager.initialDatabase = s_database ?? (s_database = ChatMapperTools.Load(DatabasePath).ToDialogueDatabase());
        // The whole "Dialogue UI" object is handed over, not only its LantemexDialogueUI
        // component.
        manager.displaySettings.dialogueUI = ui;
        // The scene's setting: lines are skipped with a right-click, as CanvasManager.ActivateSkipDialog sets it.
        manager.displaySettings.inputSettings.cancel.key = KeyCode.Mouse1;

        // Only Office passes office as true, which is what lets the Office and Typing ambience
        // start.
        SoundManager("SoundManager", office, Sounds);
        Obj("CleaningManager", null, Vector3.zero, typeof(CleaningManager));
        GameObject inventory = Obj("Inventory", null, Vector3.zero, typeof(InventoryManager));
        // Each level starts with a Screwdriver and 10 Money in the inventory. Office's task
        // objects accept the Screwdriver.
        Obj("Screwdriver", inventory.transform, Vector3.zero, typeof(InventoryItem)).GetComponent<InventoryItem>().m_name = "Screwdriver";
        Money money = Obj("Money", inventory.transform, Vector3.zero, typeof(Money)).GetComponent<Money>();
        money.m_name = "Money";
        money.m_amount = 10;
        // Returned so that Office can pass the same database to its DayManager.
        return manager.initialDatabase;
    }

    /// <summary>
    /// customizer is the level's conversation customizer type, added beside the selectors. The
    /// 30x100x30 box is centred 50 up, so its bottom is at the root's height. The camera sits 80
    /// above the root. Objects can be selected from 30 to 300 units away.
    /// </summary>
    private static GameObject Player(Type customizer, Vector3 position)
    {
        GameObject player = Obj("Player", null, position, typeof(FPSController), typeof(CustomSelector), typeof(SelectorFollowTargetCustom), customizer, typeof(SWS.splineMove));
        player.layer = 8;
        Box(player, new Vector3(0, 50, 0), new Vector3(30, 100, 30));
        GameObject camera = Obj("FirstPersonCharacter", player.transform, new Vector3(0, 80, 0), typeof(Camera), typeof(CameraShake));
        // The "MainCamera" tag lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.layer = 8;
        CustomSelector selector = player.GetComponent<CustomSelector>();
        selector.maxSelectionDistance = 300;
        selector.minSelectionDistance = 30;
        return player;
    }

    /// <summary>
    /// Generic, so subclasses such as Door and Stain get the same centred box, use message and 200
    /// use distance.
    /// </summary>
    private static T Usable<T>(string name, Transform parent, Vector3 position, Vector3 size, string action) where T : UsableCustom
    {
        GameObject g = Obj(name, parent, position, typeof(T));
        Box(g, Vector3.zero, size);
        T usable = g.GetComponent<T>();
        usable.overrideUseMessage = action;
        usable.maxUseDistance = 200;
        return usable;
    }

    /// <summary>
    /// Frames are named name_0 to name_(frames-1) and play at 8 fps. Only the frame at eventFrame
    /// fires an event, carrying eventInt; -1 means no frame does. For example, a Shoot clip with 12
    /// frames, eventFrame 6 and eventInt 66 plays once over 1.5 seconds, and frame 6 fires 66.
    /// </summary>
    private static void Clip(tk2dSpriteAnimator animator, string name, int frames, bool once, int eventFrame, int eventInt)
    {
        var clip = new tk2dSpriteAnimationClip { name = name, fps = 8, wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop };
        for (int i = 0; i < frames; i++) clip.frames.Add(new tk2dSpriteAnimationFrame { spriteName = name + "_" + i, triggerEvent = i == eventFrame, eventInt = i == eventFrame ? eventInt : 0 });
        animator.Library.Add(clip);
    }

    /// <summary>
    /// The root carries the 40x128x40 collider and faces yaw degrees about Y. The body sprite turns
    /// to the camera about Y only. The head sits 110 up, with the subtitle anchor 30 above the head
    /// and the bark label 150 above the root.
    /// </summary>
    private static GameObject Character(int index, Vector3 position, float yaw)
    {
        string name = Characters[index];
        GameObject npc = Obj(name, null, position, typeof(NPCController), typeof(NPCUsable), typeof(ConversationIntervenant), typeof(SWS.splineMove));
        npc.transform.eulerAngles = new Vector3(0, yaw, 0);
        Box(npc, new Vector3(0, 64, 0), new Vector3(40, 128, 40));
        NPCUsable usable = npc.GetComponent<NPCUsable>();
        usable.overrideUseMessage = "Talk";
        usable.maxUseDistance = 200;
        GameObject body = Obj("Sprite", npc.transform, Vector3.zero, typeof(tk2dSpriteAnimator), typeof(AlwaysFaceCamera));
        body.GetComponent<AlwaysFaceCamera>().yAxisOnly = true;
        GameObject head = Obj("Sprite", Obj("Head", body.transform, new Vector3(0, 110, 0)).transform, Vector3.zero, typeof(tk2dSpriteAnimator));
        Transform subtitle = Obj("Subtitle", head.transform, new Vector3(0, 30, 0)).transform;
        ConversationIntervenant intervenant = npc.GetComponent<ConversationIntervenant>();
        intervenant.m_actorName = name;
        intervenant.m_subtitleLocation = subtitle;
        Label("Bark", npc.transform, "", Color.white, typeof(CanvasGroup), typeof(LantemexFader), typeof(LantemexBarkUI), typeof(AlwaysFaceCamera)).transform.localPosition = new Vector3(0, 150, 0);

        // One definition per character. Define fills its Clip list, and the list is added to both
        // the body and head animators.
        tk2dDataDefinition definition = (tk2dDataDefinition)Activator.CreateInstance(Definitions[index]);
        definition.Define();
        foreach (tk2dSpriteAnimator animator in new[] { body.GetComponent<tk2dSpriteAnimator>(), head.GetComponent<tk2dSpriteAnimator>() })
        {
            animator.Library.AddRange(definition.Clip);
            // Only characters 0 and 1 get the generated ending clips. The 24-frame Ending clip
            // plays once for index 0 and loops for index 1.
            if (index > 1) continue;
            foreach (string facing in new[] { "Front", "Back", "Left", "Right" })
            {
                // Scene data: the ending clips, with the frame events that BallantineAnimsHandler reads.
                Clip(animator, "Body_Stand_" + facing + "_Ending", 24, index == 0, 12, 55);
                Clip(animator, "Body_Stand_" + facing + "_EndingIdle", 1, false, -1, 0);
                // From here on only character 0 continues, adding Shoot, EndingButton and
                // WalkShotgun for each facing.
                if (index > 0) continue;
                Clip(animator, "Body_Stand_" + facing + "_Shoot", 12, true, 6, 66);
                Clip(animator, "Body_Stand_" + facing + "_EndingButton", 12, true, 11, 77);
                Clip(animator, "Body_Stand_" + facing + "_WalkShotgun", 6, false, -1, 0);
            }
        }
        return npc;
    }

    /// <summary>
    /// transitions is a flat list of key/value pairs. The i + 1 bound drops a trailing unpaired
    /// string. For example, Jerome's four strings give two entries: "Wait/ToFinal" → "RunToPassage"
    /// and "Wait/Direct Death" → "Dead".
    /// </summary>
    private static PlayMakerFSM Fsm(GameObject g, string name, string state, bool enabled, params string[] transitions)
    {
        PlayMakerFSM fsm = g.AddComponent<PlayMakerFSM>();
        fsm.FsmName = name;
        fsm.ActiveStateName = state;
        fsm.enabled = enabled;
        for (int i = 0; i + 1 < transitions.Length; i += 2) fsm.transitions[transitions[i]] = transitions[i + 1];
        return fsm;
    }

    /// <summary>
    /// Each point becomes a child named "Waypoint i". The path root sits at the origin, so the
    /// points are world coordinates.
    /// </summary>
    private static SWS.PathManager Path(string name, params Vector3[] points)
    {
        GameObject g = Obj(name, null, Vector3.zero, typeof(SWS.PathManager));
        g.GetComponent<SWS.PathManager>().waypoints = points.Select((p, i) => Obj("Waypoint " + i, g.transform, p).transform).ToArray();
        return g.GetComponent<SWS.PathManager>();
    }

    /// <summary>
    /// The DoorController goes on the root, and the usable Door is its child, 60 up with a
    /// 60x120x10 box. Door.OnUse looks for the controller on its parent, so this nesting is
    /// required.
    /// </summary>
    private static DoorController DoorAt(string name, Vector3 position)
    {
        GameObject door = Obj(name, null, position, typeof(DoorController));
        Usable<Door>("Door", door.transform, new Vector3(0, 60, 0), new Vector3(60, 120, 10), "Open").overrideName = name;
        return door.GetComponent<DoorController>();
    }

    public static void Fire()
    {
        // Interface's return value is not needed here, since only Office uses a DayManager.
        Interface();
        Player(typeof(ConversationCustomizerFire), Vector3.zero);
        Obj("Intro", null, Vector3.zero, typeof(ConversationTrigger)).GetComponent<ConversationTrigger>().conversation = "Intro";
        GameObject ashes = Obj("Ashes", null, Vector3.zero);
        ashes.MakePrefab();
        // The crate is a child of the room, so it sits at world (40,0,200).
        GameObject crate = Obj("Crate", Obj("Burning room", null, new Vector3(0, 0, 200)).transform, new Vector3(40, 0, 0), typeof(DieOnTakeDamage));
        Box(crate, new Vector3(0, 20, 0), new Vector3(40, 40, 40));
        crate.GetComponent<DieOnTakeDamage>().deadPrefab = ashes;
    }

    public static void Office()
    {
        // Passing true lets the Office and Typing ambience start on awake.
        DialogueDatabase database = Interface(true);
        GameObject player = Player(typeof(ConversationCustomizer), new Vector3(0, 0, -150));
        // A second, non-ambient manager whose only source is "Gunshot".
        SoundManager("Gunshots", false, "Gunshot");
        Obj("ClockManager", null, Vector3.zero, typeof(ClockManager));

        // Index i is Characters[i]. Each NPC is turned to face the office's central aisle at x =
        // 0.
        GameObject[] npcs =
        {
            Character(0, new Vector3(0, 0, 400), 180), Character(1, new Vector3(300, 0, 200), 270), Character(2, new Vector3(-300, 0, 200), 90),
            Character(3, new Vector3(-300, 0, -200), 90), Character(4, new Vector3(300, 0, -200), 270), Character(5, new Vector3(-450, 0, -100), 90),
            Character(6, new Vector3(500, 0, 100), 270)
        };
        // FindChild returns the direct child "Sprite", the body. The head's Sprite sits under Head
        // and is not reached.
        npcs[0].transform.FindChild("Sprite").gameObject.AddComponent<BallantineAnimsHandler>();
        // Characters 2 to 5 get an enabled "States" machine starting in "Work". Jerome (2) also
        // gets a disabled "FinalStates", and Rovensky (1) an enabled one.
        foreach (int i in new[] { 2, 3, 4, 5 }) Fsm(npcs[i], "States", "Work", true);
        Fsm(npcs[2], "FinalStates", "Wait", false, "Wait/ToFinal", "RunToPassage", "Wait/Direct Death", "Dead");
        Fsm(npcs[1], "FinalStates", "Wait", true, "Wait/ToFinal", "Final");
        // Jerome's path starts at his own desk position and ends at (-600,0,600), just above the
        // Blood Splatter placed below.
        npcs[2].GetComponent<SWS.splineMove>().pathContainer = Path("Jerome_Work_Final", new Vector3(-300, 0, 200), new Vector3(-400, 0, 300), new Vector3(-500, 0, 300),
            new Vector3(-550, 0, 350), new Vector3(-600, 0, 400), new Vector3(-600, 0, 450), new Vector3(-600, 0, 520), new Vector3(-600, 0, 600));
        // Ballantine's path runs straight along z from his position to (0,0,-250).
        npcs[0].GetComponent<SWS.splineMove>().pathContainer = Path("Ballantine_Final", new Vector3(0, 0, 400), new Vector3(0, 0, 250), new Vector3(0, 0, -250));

        // Kept so that the Meeting Room area can be given its door.
        DoorController meetingRoom = DoorAt("Door Meeting Room", new Vector3(600, 0, 290));
        DoorAt("Door Ballantine", new Vector3(0, 0, 320));
        DoorAt("Door Jerome", new Vector3(-300, 0, 120));
        DoorAt("Door Ohlsen", new Vector3(-450, 0, -40));
        DoorAt("Door Sopkowski", new Vector3(300, 0, -120));
        DoorAt("Door Keen", new Vector3(450, 0, 60));

        GameObject quests = Obj("QuestItems", null, Vector3.zero);
        // tasks[d] lists the task objects of day d + 1. They are built as
        // QuestItems/Day(d+1)/Task(t+1).
        string[][] tasks = { new[] { "Reports", "Coffee Stain" }, new[] { "Plant", "Mail" }, new[] { "Printer" }, new[] { "Bins" }, new[] { "Coffee Cup" } };
        for (int d = 0; d < tasks.Length; d++)
        {
            // Only Day5 gets Day5Event.
            GameObject day = Obj("Day" + (d + 1), quests.transform, Vector3.zero, d == 4 ? new[] { typeof(Day5Event) } : new Type[0]);
            for (int t = 0; t < tasks[d].Length; t++)
            {
                Transform task = Obj("Task" + (t + 1), day.transform, Vector3.zero).transform;
                // The coffee stain is a flat Stain under Day1/Task2 at (-100,5,-50). Every other
                // task is a Screwdriver-accepting UsableCustom at x = 100 when first in its day
                // and -100 otherwise. For example, Day2's Plant is at (100,40,-50) and Mail at
                // (-100,40,-50).
                if (tasks[d][t] == "Coffee Stain") Usable<Stain>("Coffee Stain", task, new Vector3(-100, 5, -50), new Vector3(40, 10, 40), "Clean");
                else Usable<UsableCustom>(tasks[d][t], task, new Vector3(t == 0 ? 100 : -100, 40, -50), new Vector3(30, 30, 30), "Use").m_acceptedItems.Add("Screwdriver");
            }
        }
        // Relies on the loop above having created Day1/Task1, so Invoices sits beside Reports.
        Usable<UsableCustom>("Invoices", quests.transform.FindChild("Day1/Task1"), new Vector3(160, 40, -50), new Vector3(30, 30, 30), "Use");
        Transform day5 = quests.transform.FindChild("Day5");
        // The triggers are positioned relative to this holder at (-600,0,0). Trigger 2 lands at
        // world (-600,0,500), Trigger 3 at (-300,0,250) and Trigger 4 at (0,0,-380).
        GameObject finalTriggers = Obj("FinalTriggers", day5, new Vector3(-600, 0, 0), typeof(Day5FinalTriggerHandler));
        Box(Obj("Trigger 1", finalTriggers.transform, Vector3.zero, typeof(Day5FinalTrigger)), new Vector3(0, 50, 0), new Vector3(200, 100, 20), true);
        Box(Obj("Trigger 2", finalTriggers.transform, new Vector3(0, 0, 500), typeof(Day5FinalTrigger2)), new Vector3(0, 50, 0), new Vector3(200, 100, 20), true);
        GameObject trigger3 = Obj("Trigger 3", finalTriggers.transform, new Vector3(300, 0, 250), typeof(Day5FinalTrigger3));
        Box(trigger3, new Vector3(0, 50, 0), new Vector3(20, 100, 200), true);
        Box(Obj("Trigger 4", finalTriggers.transform, new Vector3(600, 0, -380), typeof(Day5FinalTrigger4)), new Vector3(0, 50, 0), new Vector3(100, 100, 40), true);
        // At Trigger 3's spot, (-300,0,250), the player is moved along Rhea_Final at speed 150 to
        // (0,0,250). Reaching the end launches Trigger 3's final fight conversation.
        SWS.splineMove move = player.GetComponent<SWS.splineMove>();
        move.speed = 150;
        move.pathContainer = Path("Rhea_Final", new Vector3(-300, 0, 250), new Vector3(0, 0, 250));
        move.pathEnd.AddListener(() => trigger3.GetComponent<Day5FinalTrigger3>().LaunchFinalFightConversation());
        Obj("StarePoint", null, new Vector3(-600, 80, 300));
        Obj("Blood Splatter", null, new Vector3(-600, 1, 600));

        Obj("ElevatorDoors", null, new Vector3(0, 0, -300), typeof(ElevatorDoors), typeof(Animator));
        UsableCustom button = Usable<UsableCustom>("ElevatorButton", null, new Vector3(60, 60, -290), new Vector3(10, 10, 10), "Press");
        button.overrideName = "Elevator button";
        // The button starts with its collider off, so it cannot be selected or used until the
        // collider is enabled again.
        button.GetComponent<BoxCollider>().enabled = false;
        GameObject secret = Obj("Secret Doors", null, new Vector3(0, 0, 600), typeof(SecretDoors));
        // Both walls display as "Wall", 30 units on either side of the Secret Doors' centre.
        foreach (string wall in new[] { "Wall 48", "Wall 49" })
            Usable<UsableCustom>(wall, secret.transform, new Vector3(wall == "Wall 48" ? -30 : 30, 60, 0), new Vector3(60, 120, 10), "Examine").overrideName = "Wall";

        // A 200-unit trigger around (600,0,400). Its door, the Meeting Room door at (600,0,290),
        // stands just outside its southern edge.
        GameObject area = Obj("Meeting Room", null, new Vector3(600, 0, 400), typeof(ActionRestrictedArea));
        Box(area, new Vector3(0, 50, 0), new Vector3(200, 100, 200), true);
        area.GetComponent<ActionRestrictedArea>().m_door = meetingRoom;
        Usable<UsableCustom>("Files", area.transform, new Vector3(0, 40, 50), new Vector3(30, 20, 30), "Read").customConversationName = "Ballantine's Files";

        // Receives the database that Interface returned.
        Obj("DayManager", null, Vector3.zero, typeof(DayManager)).GetComponent<DayManager>().database = database;
    }

    public static void Cave()
    {
        // Interface(false) starts no ambience of its own; the Ambiance manager below does, since
        // Wind plays on awake and loops.
        Interface();
        Player(typeof(ConversationCustomizer), Vector3.zero);
        SoundManager("Ambiance", true, "Wind");
        Box(Obj("CaveTrigger", null, new Vector3(0, 0, 300), typeof(CaveTrigger)), new Vector3(0, 50, 0), new Vector3(200, 100, 20), true);
    }

    public static void FireFinal()
    {
        // Interface(false), so no ambience starts.
        Interface();
        GameObject player = Player(typeof(ConversationCustomizerFire), Vector3.zero);
        // This level selects through the Dialogue System's own Selector.
        player.GetComponent<CustomSelector>().enabled = false;
        Selector selector = player.AddComponent<Selector>();
        // The Selector uses the "Submit" button, which the console's button command can press.
        selector.useButton = "Submit";
        selector.maxSelectionDistance = 300;
        player.AddComponent<SelectorCustomizer>();
        Usable<UsableCustom>("Photograph", null, new Vector3(0, 80, 150), new Vector3(30, 30, 5), "Look");
        GameObject title = Obj("Title", null, new Vector3(0, 200, 300), typeof(Animation), typeof(AnimatedTextScript));
        Obj("Text", title.transform, Vector3.zero, typeof(tk2dTextMesh));
        // The shadow copy is offset by (2,-2,1) under the same Title.
        Obj("Shadow", title.transform, new Vector3(2, -2, 1), typeof(tk2dTextMesh));
    }
}
