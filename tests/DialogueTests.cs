/*
 * Exercises the dialogue layer through the Play helpers: Start resets the engine, clears
 * PlayerPrefs and loads a level, then Do and Use drive input, Wait advances time and assertions
 * read UI state by scene path. The tests cover Chat Mapper load and save, the LoadLevel sequencer
 * command, subtitles, responses, alerts, barks and the DialogSystemTools queries.
 */
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.ChatMapper;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class DialogueTests
{
    [Fact]
    public void ChatMapperProjectsLoadFromFileAndTextAssetAndSaveAgain()
    {
        ChatMapperProject project = ChatMapperTools.Load(Levels.DatabasePath);
        DialogueDatabase db = project.ToDialogueDatabase();
        Assert.Equal(8, db.actors.Count);
        Assert.Equal(CharacterType.PC, db.GetCharacterType(db.actors.Single(a => a.Name == "Player").id));
        Assert.Equal(2, db.GetItem("Quest - Day 1").LookupInt("Entry Count"));
        // Loading the file's text through a TextAsset must give the same project title as loading
        // it by path.
        Assert.Equal(project.Title, ChatMapperTools.Load(new TextAsset(File.ReadAllText(Levels.DatabasePath))).Title);

        string file = Path.GetTempFileName();
        // The temp file is first filled with 100000 bytes, so any old content that Save does not
        // replace would trail the saved project when it is loaded again.
        File.WriteAllText(file, new string('x', 100000));
        ChatMapperTools.Save(project, file);
        byte[] bytes = File.ReadAllBytes(file);
        // FF FE is the UTF-16 little-endian byte-order mark, so the save must use that encoding.
        Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2));
        DialogueDatabase again = ChatMapperTools.Load(file).ToDialogueDatabase();
        // Each conversation is compared as its title joined to its entry count, in order, so a
        // dropped entry or a reordered save fails.
        Assert.Equal(db.conversations.Select(c => c.Title + c.dialogueEntries.Count), again.conversations.Select(c => c.Title + c.dialogueEntries.Count));
        File.Delete(file);
    }

    [Fact]
    public void LoadLevelCommandCarriesLuaStateWithOrWithoutLevelManager()
    {
        Start("Cave");
        DialogueLua.SetVariable("Seen", 3);
        Sequencer.Play("LoadLevel(Fire Final)", null, null);
        Wait(0.1f);
        Assert.Equal("Fire Final", Application.loadedLevelName);
        Assert.Equal(3, DialogueLua.GetVariable("Seen").AsInt);

        // The first half loads without a LevelManager in the scene. From here one exists, and the
        // Lua variable must still survive the load.
        new GameObject("Level Manager", typeof(LevelManager));
        DialogueLua.SetVariable("Seen", 4);
        Sequencer.Play("LoadLevel(Cave)", null, null);
        Wait(0.1f);
        Assert.Equal("Cave", Application.loadedLevelName);
        Assert.Equal(4, DialogueLua.GetVariable("Seen").AsInt);
    }

    [Fact]
    public void LoadLevelCommandWithoutNameStopsWithoutLoading()
    {
        Start("Cave");
        Sequencer.Play("LoadLevel()", null, null);
        Wait(0.1f);
        Assert.Equal("Cave", Application.loadedLevelName);
        // An empty name must leave Cave loaded and no SequencerCommandLoadLevel component behind.
        Assert.Null(Object.FindObjectOfType<PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommandLoadLevel>());
    }

    [Fact]
    public void ConversationShowsOverTheSpeakerTakesResponsesAndSkips()
    {
        Start("Office");
        Wait(3);
        Use("Mr. Ballantine");
        Wait(0.7f);
        Assert.Equal("Welcome aboard. Your tasks are on your list.", Line("NPC Subtitle"));
        Vector3 over = CanvasManager.instance.GetViewportPointFromWorld(Find("Mr. Ballantine/Sprite/Head/Sprite/Subtitle").transform.position);
        // The cast to Vector2 compares only x and y of the viewport point above the speaker's
        // head.
        Assert.Equal((Vector2)over, Get<RectTransform>("Canvas/Dialogue UI/Dialogue Panel/NPC Subtitle").anchoredPosition);

        Do("key Mouse1");
        Assert.Equal("1. Yes, sir.\n2. Right away.", Line("Responses"));
        Do("key Alpha2");
        Assert.Equal("Right away.", Line("PC Subtitle"));
        Assert.False(Shown("Canvas/Dialogue UI/Dialogue Panel/Responses/Line"));
        Wait(2.1f);
        Assert.False(DialogueManager.IsConversationActive);

        // With the skip dialog deactivated, Mouse1 no longer advances the line, so the NPC
        // subtitle stays and no responses appear.
        CanvasManager.instance.DeactivateSkipDialog();
        Use("Mr. Ballantine");
        Do("key Mouse1");
        Assert.True(Shown("Canvas/Dialogue UI/Dialogue Panel/NPC Subtitle/Line"));
        Assert.False(Shown("Canvas/Dialogue UI/Dialogue Panel/Responses/Line"));
    }

    [Fact]
    public void AlertsShowWithEmphasisAndGoWhenDone()
    {
        Start("Cave");
        DialogueManager.ShowAlert("[em2]Danger[/em2] ahead", 2);
        Wait(0.3f);
        Text line = Get<Text>("Canvas/Dialogue UI/Alert/Line");
        Assert.Equal("Danger ahead", line.text);
        Assert.Equal(Color.red, line.color);
        // The width comes from the raw markup length, not the shown text: the 23 characters give
        // 23 * 20 + 40 = 500, with height 50.
        Assert.Equal(new Vector2("[em2]Danger[/em2] ahead".Length * 20 + 40, 50), Get<RectTransform>("Canvas/Dialogue UI/Alert/BG").sizeDelta);
        Assert.True(Shown("Canvas/Dialogue UI/Alert/Line"));
        Wait(2.3f);
        Assert.False(Get<Image>("Canvas/Dialogue UI/Alert/BG").enabled);
        Assert.False(Shown("Canvas/Dialogue UI/Alert/Line"));

        // An alert delayed by 1 second is still hidden at 0.9 seconds and shows by 1.2, in the
        // same Text component.
        CanvasManager.instance.ShowDelayedAlert("Later", 1);
        Wait(0.9f);
        Assert.False(Shown("Canvas/Dialogue UI/Alert/Line"));
        Wait(0.3f);
        Assert.Equal("Later", line.text);
        Assert.True(Shown("Canvas/Dialogue UI/Alert/Line"));
    }

    [Fact]
    public void BarkShowsALineThenHidesIt()
    {
        Start("Office");
        Do("bark Jerome \"Office Chatter\"");
        Wait(0.5f);
        Text bark = Get<Text>("Jerome/Bark");
        Assert.Contains(bark.text, new[] { "Another Monday.", "Is it five yet?" });
        Assert.Equal(Color.white, bark.color);
        Wait(4);
        Assert.Equal(Color.clear, bark.color);
    }

    [Fact]
    public void ConversationQueries()
    {
        Start("Office");
        DialogueManager.StartConversation("Ballantine's Files");
        Assert.True(DialogSystemTools.IsCurrentConversationWithPlayer());
        Assert.True(DialogSystemTools.IsCurrentConversationWithPlayerRestricted());
        Assert.True(DialogSystemTools.IsCurrentConversationModal());
        Assert.Equal("Ballantine's Files", DialogSystemTools.GetActiveConversation().Title);
        // Starting a second conversation replaces the active one; this one is neither restricted
        // nor modal, but it still involves the player.
        DialogueManager.StartConversation("Rovensky");
        Assert.False(DialogSystemTools.IsCurrentConversationWithPlayerRestricted());
        Assert.False(DialogSystemTools.IsCurrentConversationModal());
        Assert.True(DialogSystemTools.IsConversationInvolvingPlayer(DialogSystemTools.GetActiveConversation().id));
        Assert.False(DialogSystemTools.ExistsConversation("Nobody"));
        // A missing conversation gives -1. For Door_Final the result is an entry id whose title is
        // Random.
        Assert.Equal(-1, DialogSystemTools.GetRandomDialogEntry("Nobody"));
        int entry = DialogSystemTools.GetRandomDialogEntry("Door_Final");
        Assert.Equal("Random", DialogueManager.MasterDatabase.GetConversation("Door_Final").GetDialogueEntry(entry).Title);
    }
}
