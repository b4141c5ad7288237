/*
 * Checks character sprite definitions, talking NPCs and the day-five finale across the Office,
 * Cave and Fire scenes through the static Play helpers. Each test starts a level, sometimes with a
 * number, and drives it with command strings given to Do, moves objects or lets game time pass,
 * then asserts on objects found by path. Long tests chain steps, so each assertion depends on the
 * state the earlier steps left.
 */
using Type = System.Type;
using Activator = System.Activator;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;
using static Play;

public class CharacterTests
{
    /// <summary>
    /// Gives "" rather than null when nothing plays, so an emptied head compares equal to "" and
    /// EndsWith checks never see null.
    /// </summary>
    private static string Clip(string path) { tk2dSpriteAnimator a = Get<tk2dSpriteAnimator>(path); return a.CurrentClip == null ? "" : a.CurrentClip.name; }
    private static NPCController Npc(string name) { return Get<NPCController>(name); }

    [Fact]
    public void SevenDefinitionsDeclareTheirClipsAndFrames()
    {
        // Each of the seven definitions must pass the same shape checks; Ballantine's extra frame
        // details follow the loop.
        Type[] definitions = { typeof(Ballantine_SpritesDef), typeof(Rovensky_SpritesDef), typeof(Jerome_SpritesDef), typeof(Eva_SpritesDef), typeof(GeorgesSopkowski_SpritesDef), typeof(JanOhlsen_SpritesDef), typeof(JeffersonKeen_SpritesDef) };
        foreach (Type type in definitions)
        {
            tk2dDataDefinition d = (tk2dDataDefinition)Activator.CreateInstance(type);
            // Define runs twice and the clip count must not change, so a second Define must not
            // append duplicate clips.
            d.Define();
            int clips = d.Clip.Count;
            d.Define();
            Assert.Equal(clips, d.Clip.Count);
            // The static field "character" is read by reflection; the input path must contain it
            // and the single animation collection must be named character + "_Anims".
            string character = (string)type.GetField("character").GetValue(null);
            Assert.Contains(character, d.Settings.InputPath);
            Assert.Equal(character + "_Anims", d.AnimationCollection.Single());
            // Four facings times four head and body clips makes 16 required clips, each looping at
            // 8 fps with at least one frame.
            foreach (string facing in new[] { "Front", "Back", "Left", "Right" })
                foreach (string clip in new[] { "Head_" + facing + "_Idle", "Head_" + facing + "_Talk_Normal", "Body_Stand_" + facing + "_Idle", "Body_Stand_" + facing + "_Walk" })
                    Assert.Contains(d.Clip, c => c.name == clip && c.fps == 8 && c.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop && c.frames.Count > 0);
            Assert.Equal(11, d.Clip.Single(c => c.name == "Body_Stand_Front_Walk").frames.Count);
            // Frames 0 and 10 end in _00 and _10, so front-walk sprite names follow the frame
            // index in two digits.
            Assert.Equal(new[] { "_body_stand_front_walk_00", "_body_stand_front_walk_10" }, new[] { 0, 10 }.Select(i => d.Clip.Single(c => c.name == "Body_Stand_Front_Walk").frames[i].spriteName));
        }
        Ballantine_SpritesDef ballantine = new Ballantine_SpritesDef();
        ballantine.Define();
        var idle = ballantine.Clip.Single(c => c.name == "Head_Left_Idle").frames;
        // The clip is four runs of 10, 6, 13 and 5 frames, 34 in all. Index 15 is the sixth frame
        // of the 6-frame run (blink_05), and index 16 opens the third run, which starts at idle_01
        // rather than _00.
        Assert.Equal(10 + 6 + 13 + 5, idle.Count);
        Assert.Equal("_head_left_blink_05", idle[15].spriteName);
        Assert.Equal("_head_left_idle_01", idle[16].spriteName);
        Assert.Equal(2, ballantine.Clip.Single(c => c.name == "Head_Back_Idle").frames.Count);
        Assert.Equal(4 * 7 + 2, ballantine.Sprite.Count);
        // The sitting-body pattern carries exactly one attach point string.
        Assert.Equal("Head 0,9,0 0", ballantine.Sprite.Single(s => s.pattern == "_body_sit_*.png").attachPoints.Single());
    }

    [Fact]
    public void AnimatedTextSetsItsMeshesPlaysAndStops()
    {
        Start("Fire Final");
        // Sending Play with a text sets it on both text meshes under Title and starts its
        // Animation; stop then removes Title from the scene.
        Do("send Title Play \"The End\"");
        Assert.Equal(new[] { "The End", "The End" }, Find("Title").GetComponentsInChildren<tk2dTextMesh>().Select(m => m.committedText));
        Assert.True(Get<Animation>("Title").isPlaying);
        Do("send Title stop");
        Assert.Null(Find("Title"));
    }

    [Fact]
    public void NpcsFaceTheCameraTalkAndAreRestoredAfterATalk()
    {
        Start("Office");
        Assert.Equal("Body_Stand_Front_Idle", Clip("Eva/Sprite"));
        // Moving the player to (-500, 0, -200) and letting 0.1 s pass turns both Eva's body and
        // head clips from Front to Back.
        Find("Player").transform.position = new Vector3(-500, 0, -200);
        Wait(0.1f);
        Assert.Equal("Body_Stand_Back_Idle", Clip("Eva/Sprite"));
        Assert.Equal("Head_Back_Idle", Clip("Eva/Sprite/Head/Sprite"));
        // Walks to Eva, aims at her and submits, which starts a conversation and switches her head
        // to the talk clip.
        Do("goto Eva", "look Eva", "button Submit", "wait 0.1");
        Assert.Equal("Head_Back_Talk_Normal", Clip("Eva/Sprite/Head/Sprite"));
        // Her body state and yaw are changed mid-talk; once the talk has ended 2.5 s later she is
        // back at yaw 90 with Back idle clips, so these changes do not survive the end of the
        // talk.
        Npc("Eva").SetBodyState("Work");
        Find("Eva").transform.eulerAngles = Vector3.zero;
        Wait(2.5f);
        Assert.False(DialogueManager.IsConversationActive);
        Assert.Equal(90, Find("Eva").transform.eulerAngles.y, 2);
        Assert.Equal("Body_Stand_Back_Idle", Clip("Eva/Sprite"));
        Assert.Equal("Head_Back_Idle", Clip("Eva/Sprite/Head/Sprite"));
        // An "Empty" head state leaves the head animator without a clip, which Clip reports as "".
        Npc("Eva").SetHeadState("Empty");
        Assert.Equal("", Clip("Eva/Sprite/Head/Sprite"));
    }

    [Fact]
    public void DayFiveSetsTheOfficeUp()
    {
        // With 5, Keen, Rovensky and the blood splatter are absent, the four NPCs' "States" FSMs
        // are off, and Jerome runs "FinalStates" with spline speed 100.
        Start("Office", 5);
        Assert.Null(Find("Jefferson Keen"));
        Assert.Null(Find("Rovensky"));
        Assert.Null(Find("Blood Splatter"));
        foreach (string n in new[] { "Georges Sopkowski", "Eva", "Jan Ohlsen", "Jerome" }) Assert.False(Npc(n).GetFSM("States").enabled);
        Assert.True(Npc("Jerome").GetFSM("FinalStates").enabled);
        Assert.Equal(100, Get<SWS.splineMove>("Jerome").speed);
        Assert.True(Get<DoorController>("Door Ballantine").m_locked);
        Assert.True(Get<DoorController>("Door Meeting Room").m_locked);
        // Wall 48 starts at x = -70; the finale test later expects it at -30.
        Assert.Equal(-70, Find("Secret Doors/Wall 48").transform.localPosition.x);
        // The locked door answers with a subtitle, while Jerome's door opens on use and closes
        // again on Submit.
        Use("Door Ballantine/Door");
        Assert.Equal("It's locked.", Line("PC Subtitle"));
        Use("Door Jerome/Door");
        Assert.True(Get<DoorController>("Door Jerome").IsOpen);
        Do("button Submit");
        Assert.False(Get<DoorController>("Door Jerome").IsOpen);
    }

    [Fact]
    public void BallantineTalksOnlyBeyondAHundredFromRovensky()
    {
        Start("Office", 5);
        Object.FindObjectOfType<Day5Event>().SetRovenskyActive(true);
        // At 90 units from Rovensky the launch message starts nothing; 20 more units (110) lets
        // Ballantine's conversation start, so the cut-off lies between those distances.
        Find("Player").transform.position = Find("Rovensky").transform.position + new Vector3(0, 0, 90);
        Do("send QuestItems/Day5 LaunchConversationWithBallantine");
        Assert.False(DialogueManager.IsConversationActive);
        Find("Player").transform.position += new Vector3(0, 0, 20);
        Do("send QuestItems/Day5 LaunchConversationWithBallantine");
        Assert.Equal("Rhea_Final_Ballantine", DialogueManager.LastConversationStarted);
        // No cancel key is set for this conversation.
        Assert.Equal(KeyCode.None, DialogueManager.Instance.displaySettings.inputSettings.cancel.key);
    }

    [Fact]
    public void FinalePlaysThroughTheTriggersToTheCave()
    {
        Start("Office", 5);
        Wait(3);
        // Reaching Trigger 1 within 1.1 s starts the gunshot, stops the office ambience, enters
        // cinematic mode, freezes movement, sends Jerome to RunToPassage, removes the trigger and
        // shows clock hour 9.
        Do("goto \"Trigger 1\"", "wait 1.1");
        Assert.True(Get<AudioSource>("Gunshots/Gunshot").isPlaying);
        Assert.False(Get<AudioSource>("SoundManager/Office").isPlaying);
        Assert.True(CanvasManager.instance.IsCinematicModeOn);
        Assert.True(Player.m_PreventPlayerFromMoving);
        Assert.Equal("RunToPassage", Npc("Jerome").GetFSM("FinalStates").ActiveStateName);
        Assert.Equal("Door_Final", Find("Door Jerome").GetComponentInChildren<Door>().customConversationName);
        Assert.NotNull(Find("Rovensky"));
        Assert.Null(Find("Trigger 1"));
        Assert.Equal(9, ClockManager.instance.m_currentTime);
        // The inventory key leaves the inventory canvas transparent in this state.
        Do("key I");
        Assert.Equal(0, Alpha("Canvas/Inventory"));
        Do("send Canvas ExitCinematicMode 0");
        Use("Door Jerome/Door");
        // Any of the three door lines is accepted.
        Assert.Contains(Line("PC Subtitle"), new[] { "Locked. Nobody answers.", "I can hear something behind it.", "It won't move." });
        // Two minutes pass and the clock still reads 9, so time stays frozen during the finale.
        Wait(120);
        Assert.Equal(9, ClockManager.instance.m_currentTime);
        Find("Player").transform.position = Vector3.zero;
        // Trigger 2 starts Rhea_Final and stores Day 6, the value SavedFinaleResumesAtItsLastPhase
        // starts from.
        Do("goto \"Trigger 2\"", "wait 0.1");
        Assert.Equal("Rhea_Final", DialogueManager.LastConversationStarted);
        Assert.Equal(6, PlayerPrefs.GetInt("Day"));
        Do("key Mouse1");
        Assert.Equal("Jerome is dead. Don't move.", Line("NPC Subtitle"));
        Wait(3);
        Do("key Mouse1", "key Mouse1");
        Assert.False(DialogueManager.IsConversationActive);
        Assert.False(CanvasManager.instance.IsCinematicModeOn);

        // Trigger 3 starts the climax talk, places the player at (0, 0, 250) and puts Rovensky and
        // Ballantine into their ending idle clips.
        Do("goto \"Trigger 3\"", "wait 2.5");
        Assert.Equal("Climax Conversation", DialogueManager.LastConversationStarted);
        Assert.Equal(new Vector3(0, 0, 250), Find("Player").transform.position);
        Assert.EndsWith("_EndingIdle", Clip("Rovensky/Sprite"));
        Assert.EndsWith("_EndingIdle", Clip("Mr. Ballantine/Sprite"));
        Do("key Mouse1", "key Mouse1", "wait 2");
        Assert.Equal("Rhea_Final_Ballantine", DialogueManager.LastConversationStarted);
        Assert.EndsWith("_Idle", Clip("Rovensky/Sprite/Head/Sprite"));
        Do("key Mouse1");
        Assert.Equal("Stay where you are.", Line("NPC Subtitle"));
        // Until waits for each scripted beat in turn, so these lines follow the sequence's order:
        // turn, shot, fade, second and third lines, click, elevator.
        Until(() => Clip("Mr. Ballantine/Sprite") == "Body_Stand_Right_Ending");
        Until(() => Get<AudioSource>("SoundManager/Gunshotsimple").isPlaying);
        // One more engine step after the shot moves the camera off (0, 80, 0), turns the fade
        // image white and stops Final2.
        Engine.Step();
        Assert.NotEqual(new Vector3(0, 80, 0), Camera.main.transform.localPosition);
        Assert.Equal(Color.white, Get<UnityEngine.UI.Image>("Canvas/Fade").color);
        Assert.False(Get<AudioSource>("SoundManager/Final2").isPlaying);
        Until(() => DialogueManager.LastConversationStarted == "Rhea_Final_Ballantine_2");
        Assert.Equal(180, Find("Mr. Ballantine").transform.eulerAngles.y, 2);
        Until(() => Clip("Mr. Ballantine/Sprite") == "Body_Stand_Front_Shoot");
        Until(() => Get<AudioSource>("SoundManager/Gunclick").isPlaying);
        Until(() => DialogueManager.LastConversationStarted == "Rhea_Final_Ballantine_3");
        Until(() => Get<AudioSource>("SoundManager/ElevatorDing").isPlaying);
        Wait(0.6f);
        // 0.6 s after the elevator ding, cinematic mode is off, the selector is active, Wall 48
        // has moved from -70 to -30, Wall 49 has its final conversation and the ambient light is
        // near black.
        Assert.False(CanvasManager.instance.IsCinematicModeOn);
        Assert.True(Object.FindObjectOfType<CustomSelector>().m_active);
        Assert.Equal(-30, Find("Secret Doors/Wall 48").transform.localPosition.x);
        Assert.Equal("Secret Doors Final", Get<UsableCustom>("Secret Doors/Wall 49").customConversationName);
        Assert.True(RenderSettings.ambientLight.r < 0.01f);
        Until(() => Clip("Mr. Ballantine/Sprite") == "Body_Stand_Front_WalkShotgun");

        // Trigger 4 fades past 0.8 alpha within 0.45 s, and 0.1 s later the Cave level is loaded.
        Do("goto \"Trigger 4\"", "wait 0.45");
        Assert.True(Alpha("Canvas/Fade") > 0.8f);
        Wait(0.1f);
        Assert.Equal("Cave", Application.loadedLevelName);
    }

    [Fact]
    public void SavedFinaleResumesAtItsLastPhase()
    {
        // Starting with 6 gives DayManager day 5 and resumes after Trigger 1: Trigger 2 waits, the
        // player is at x = -600, Jerome lies dead at (-600, 0, 600), Final1 plays and Ohlsen's
        // door is locked.
        Start("Office", 6);
        Assert.Equal(5, DayManager.instance.m_Day);
        Wait(0.2f);
        Assert.Null(Find("Trigger 1"));
        Assert.NotNull(Find("Trigger 2"));
        Assert.Equal(-600, Find("Player").transform.position.x);
        Assert.Equal(new Vector3(-600, 0, 600), Find("Jerome").transform.position);
        Assert.Equal("Dead", Npc("Jerome").GetFSM("FinalStates").ActiveStateName);
        Assert.True(Get<AudioSource>("SoundManager/Final1").isPlaying);
        Assert.True(Get<DoorController>("Door Ohlsen").m_locked);
    }

    [Fact]
    public void CaveTriggerFadesOutToTheLastLevel()
    {
        Start("Cave");
        // The cave trigger locks looking, makes the fade fully opaque and stops the wind within
        // 2.1 s; 2 s later Fire Final loads.
        Do("goto CaveTrigger", "wait 2.1");
        Assert.True(Player.m_PreventPlayerFromLooking);
        Assert.Equal(1, Alpha("Canvas/Fade"));
        Assert.False(Get<AudioSource>("Ambiance/Wind").isPlaying);
        Wait(2);
        Assert.Equal("Fire Final", Application.loadedLevelName);
    }

    [Fact]
    public void FireIntroLocksLookingAndLoadsTheOffice()
    {
        Start("Fire", 3);
        // Set after the Fire scene has started, yet it shows as Eva's Progress 4 once the Office
        // loads, so the preference carries across the level change.
        PlayerPrefs.SetInt("Eva_Progress", 4);
        Assert.Equal("Intro", DialogueManager.LastConversationStarted);
        Assert.True(Player.m_PreventPlayerFromMoving);
        // The Intro talk limits looking to 40 and freezes movement; ending it with two clicks
        // restores 90, frees movement, and leaves the selector and cursor off.
        Assert.Equal(40, Player.GetMouseLook().MaximumX);
        Do("key Mouse1", "key Mouse1");
        Assert.False(DialogueManager.IsConversationActive);
        Assert.False(Player.m_PreventPlayerFromMoving);
        Assert.Equal(90, Player.GetMouseLook().MaximumX);
        Assert.False(Object.FindObjectOfType<CustomSelector>().enabled);
        Assert.False(Shown("Canvas/Cursor"));
        Wait(2.1f);
        Assert.Equal("Office", Application.loadedLevelName);
        // 2.1 s after the talk the Office loads with the day 3 date text.
        Assert.Equal("March, 17th - Day 3", Text("Canvas/Date"));
        Assert.Equal(4, DialogueLua.GetActorField("Eva", "Progress").AsInt);
    }

    [Fact]
    public void SelectorCustomizerShowsTheHudForUsables()
    {
        Start("Fire Final");
        // Looking at the Photograph shows its name in the selector HUD and sets the cursor to OK;
        // Submit then speaks its description.
        Do("look Photograph");
        Assert.Equal("Photograph", Text("Canvas/SelectorHUD/Name"));
        Assert.Equal(CursorType.STATE_OK, Object.FindObjectOfType<CursorHandler>().State);
        Do("button Submit");
        Assert.Equal("The whole office, smiling.", Line("PC Subtitle"));
        // Turning the view away and letting 0.1 s pass hides the HUD and returns the cursor to
        // default.
        Player.StareAtPoint(new Vector3(0, 80, -150), 0);
        Wait(0.1f);
        Assert.Equal(0, Alpha("Canvas/SelectorHUD"));
        Assert.Equal(CursorType.STATE_DEFAULT, Object.FindObjectOfType<CursorHandler>().State);
    }
}
