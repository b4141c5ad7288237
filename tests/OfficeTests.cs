/*
 * Plays the office level end to end through the Play helpers. It covers the saved day state on
 * load, the selector HUD and use distance, modal locks on controls, quests and their alerts,
 * cleaning, inventory, restricted areas, pause, the clock and the end-of-day results. Start with a
 * day above 1 writes Day and Total to PlayerPrefs before the level loads. Each test begins from a
 * fresh engine, but steps within a test depend on earlier ones: quests exist only after
 * UpdateQuests is sent, and many checks land on a timing boundary set by the preceding Wait.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class OfficeTests
{
    /// <summary>
    /// Looked up on every access, so it always refers to the selector in the currently loaded
    /// scene.
    /// </summary>
    private static CustomSelector Selector { get { return Object.FindObjectOfType<CustomSelector>(); } }

    [Fact]
    public void DayStartsFromTheSave()
    {
        Start("Office", 3, 55);
        // This key is set after Start has already loaded the level, so the level is loaded again
        // to make it read the saved progress.
        PlayerPrefs.SetInt("Eva_Progress", 4);
        Application.LoadLevel("Office");
        // A single step lets the loading code run before anything is read.
        Engine.Step();
        Assert.Equal("March, 17th - Day 3", Text("Canvas/Date"));
        Assert.Equal(1, Alpha("Canvas/Fade"));
        Assert.Equal(55, DayManager.instance.m_totalAmount);
        Assert.Equal(4, DialogueLua.GetActorField("Eva", "Progress").AsInt);
        // Jerome has no saved key and reads 1.
        Assert.Equal(1, DialogueLua.GetActorField("Jerome", "Progress").AsInt);
        Assert.Equal(3, DialogueLua.GetVariable("CurrentDay").AsInt);
        Transform quests = Find("QuestItems").transform;
        // For day 3 only child index 2 of the five quest items is active.
        Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(0, 5).Select(i => quests.GetChild(i).gameObject.activeSelf));
        Wait(3.1f);
        Assert.Equal(0, Alpha("Canvas/Fade"));
        Assert.False(Shown("Canvas/Date"));
        Assert.Equal("Open", Get<Animator>("ElevatorDoors").currentState);
    }

    [Fact]
    public void LookingShowsTheHudAtTheUsableAndUsingHandsInTheTask()
    {
        Start("Office");
        Do("send DayManager UpdateQuests", "goto Invoices", "look Invoices");
        Assert.Equal("Invoices", Text("Canvas/SelectorHUD/Name"));
        Assert.Equal("_________", Text("Canvas/SelectorHUD/Line"));
        Assert.Equal("[LMB] Use", Text("Canvas/SelectorHUD/Action"));
        // Working through the width: 11 * 20 + 40 = 260, with a height of 135 when no item line is
        // shown.
        Assert.Equal(new Vector2(11 * 20 + 40, 135), Get<RectTransform>("Canvas/SelectorHUD/BG").sizeDelta);
        Assert.Equal(1, Alpha("Canvas/SelectorHUD"));
        Vector3 at = CanvasManager.instance.GetViewportPointFromWorld(Find("Invoices").transform.position);
        Assert.Equal((Vector2)at, Get<RectTransform>("Canvas/SelectorHUD").anchoredPosition);

        // While the selector is deactivated, Submit leaves Invoices in place. After Activate, the
        // use removes it within 0.1 seconds.
        Selector.Deactivate();
        Do("button Submit");
        Assert.NotNull(Find("Invoices"));
        Selector.Activate();
        Do("button Submit", "wait 0.1");
        Assert.Null(Find("Invoices"));
        Assert.False(DayManager.instance.m_quests[0].m_done);
        Use("Reports");
        // Using Invoices alone does not finish quest 0; it is done only after Reports is also
        // used.
        Assert.True(DayManager.instance.m_quests[0].m_done);
        Assert.Equal("Task completed", Text("Canvas/Dialogue UI/Alert/Line"));
    }

    [Fact]
    public void NpcsAreSelectedOnlyFromTheirMinimumDistance()
    {
        Start("Office");
        // At 20 units along x the HUD stays hidden until the player goes to Eva.
        Find("Player").transform.position = Find("Eva").transform.position + new Vector3(20, 0, 0);
        Do("look Eva");
        Assert.Equal(0, Alpha("Canvas/SelectorHUD"));
        Do("goto Eva", "look Eva");
        Assert.Equal("Eva", Text("Canvas/SelectorHUD/Name"));
        Assert.Equal(CursorType.STATE_OK, Object.FindObjectOfType<CursorHandler>().State);
        // At 250 units the name text still reads Eva from the earlier look, but Submit must not
        // start a conversation.
        Find("Player").transform.position = Find("Eva").transform.position + new Vector3(250, 0, 0);
        Do("look Eva", "button Submit");
        Assert.Equal("Eva", Text("Canvas/SelectorHUD/Name"));
        Assert.False(DialogueManager.IsConversationActive);
    }

    [Fact]
    public void ModalConversationLocksTheControlsUntilItEnds()
    {
        Start("Office");
        Wait(3);
        // The flag is forced true before the talk to show that the end of the modal conversation
        // clears it whatever its prior value.
        Player.m_PreventPlayerFromMoving = true;
        Use("Mr. Ballantine");
        Assert.True(Player.m_PreventPlayerFromMoving);
        // Modal talk narrows the lowest look angle to -40. The end of the talk restores -90.
        Assert.Equal(-40, Player.GetMouseLook().MinimumX);
        Assert.False(Selector.enabled);
        Assert.False(Shown("Canvas/Cursor"));
        Do("key Mouse1", "key Alpha2", "key Mouse1");
        Assert.False(DialogueManager.IsConversationActive);
        Assert.False(Player.m_PreventPlayerFromMoving);
        Assert.Equal(-90, Player.GetMouseLook().MinimumX);
        Assert.True(Selector.enabled);
        Assert.True(Shown("Canvas/Cursor"));

        // This conversation is not modal, so the selector and movement stay free.
        Use("Eva");
        Assert.True(Selector.enabled);
        Assert.False(Player.m_PreventPlayerFromMoving);
    }

    [Fact]
    public void AxesWalkAndLookUnlessAModalTalkLocksThem()
    {
        Start("Office");
        Wait(3);
        Transform player = Find("Player").transform;
        Do("axis Vertical 1", "wait 1");
        // One second at full Vertical input should bring z to -50, within one decimal place.
        Assert.Equal(-50, player.position.z, 1);
        Do("axis Vertical 0", "axis \"Mouse X\" 1", "wait 0.5", "axis \"Mouse X\" 0");
        Assert.NotEqual(0, player.eulerAngles.y, 1);
        Use("Mr. Ballantine");
        Vector3 at = player.position;
        Do("axis Vertical 1", "wait 1");
        Assert.Equal(at, player.position);
    }

    [Fact]
    public void TasksComeFromTheDaysQuestItemAndAllDoneOpensTheElevator()
    {
        Start("Office", 2);
        // Before UpdateQuests the plant cannot be selected or used.
        Use("Plant");
        Assert.Equal(0, Alpha("Canvas/SelectorHUD"));
        Assert.NotNull(Find("Plant"));
        Do("send DayManager UpdateQuests");
        Assert.Equal(new[] { "Water the plant", "Sort the mail" }, DayManager.instance.m_quests.Select(q => q.m_title));
        Assert.Equal("Tasks updated", Text("Canvas/Dialogue UI/Alert/Line"));
        Use("Plant");
        Use("Mail");
        Assert.Equal(2, DayManager.instance.GetCompletedTasks());
        // Alerts follow in sequence: "All tasks completed" with the elevator button's collider
        // off, then about 2.6 seconds later the prompt to go to the elevator, with the collider
        // on.
        Wait(2.6f);
        Assert.Equal("All tasks completed", Text("Canvas/Dialogue UI/Alert/Line"));
        Assert.False(Get<BoxCollider>("ElevatorButton").enabled);
        Wait(2.6f);
        Assert.Equal("Go to elevator to end day", Text("Canvas/Dialogue UI/Alert/Line"));
        Assert.True(Get<BoxCollider>("ElevatorButton").enabled);
    }

    [Fact]
    public void EndOfDayShowsTheResultsAndSubmitStartsTheNextDay()
    {
        Start("Office");
        Wait(3);
        Use("Eva");
        Do("send DayManager UpdateQuests");
        Use("Invoices");
        Use("Reports");
        Use("Coffee Stain");
        // Five Fire1 presses finish the stain, as the scrubbing test below shows.
        for (int i = 0; i < 5; i++) Do("button Fire1");
        Wait(5.5f);
        Use("ElevatorButton");
        Wait(0.4f);
        Do("button Submit");
        // The first Submit comes while the results are still running, so the next day is not ready
        // yet.
        Assert.False(DayManager.instance.m_readyToNextDay);
        Wait(6);
        Assert.Equal("10$", Text("Canvas/Results/Tasks_amount"));
        Assert.Equal("20$", Text("Canvas/Results/Speed_amount"));
        Assert.Equal("10$", Text("Canvas/Results/Extra_amount"));
        // Day is the sum of the three lines, 10 + 20 + 10 = 40. It starts from no saved total, so
        // Total is also 40.
        Assert.Equal("40$", Text("Canvas/Results/Day_amount"));
        Assert.Equal("40$", Text("Canvas/Results/Total_amount"));
        Assert.Equal("360$", Text("Canvas/Results/Remaining_amount"));
        Assert.Equal(Color.white, Get<Text>("Canvas/Results/Next day").color);
        Assert.Equal(0, ClockManager.instance.m_currentTime - 9);

        // The first Submit saves Day 2 and the Total. The next Submit, half a second later, also
        // saves each NPC's progress.
        Do("button Submit");
        Assert.Equal(2, PlayerPrefs.GetInt("Day"));
        Assert.Equal(40, PlayerPrefs.GetInt("Total"));
        Do("wait 0.5", "button Submit");
        Assert.Equal(2, PlayerPrefs.GetInt("Eva_Progress"));
        Assert.Equal(1, PlayerPrefs.GetInt("Rovensky_Progress"));
        Wait(2.1f);
        Assert.Equal("March, 16th - Day 2", Text("Canvas/Date"));
        Assert.Equal(40, DayManager.instance.m_totalAmount);
    }

    [Fact]
    public void EndOfDayGivesNoSpeedBonusUnlessEveryTaskIsDone()
    {
        Start("Office");
        Do("send DayManager UpdateQuests");
        Use("Invoices");
        Use("Reports");
        Do("send DayManager EndDay");
        Assert.Equal(5, DayManager.instance.m_taskAmount);
        // With only two tasks done, the speed line is 0 while the task and extra lines still pay.
        Assert.Equal(0, DayManager.instance.m_speedAmount);
        Assert.Equal(10, DayManager.instance.m_extraMoney);
    }

    [Fact]
    public void PauseStopsAndResumesQuitsOrRestarts()
    {
        Start("Office", 2);
        Do("key Escape");
        Assert.Equal(1, Alpha("Canvas/Pause"));
        // Pause sets the time scale to near zero and also pauses DialogueTime and player looking.
        // A second Escape undoes all three.
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(DialogueTime.IsPaused);
        Assert.True(Player.m_PreventPlayerFromLooking);
        Do("key Escape");
        Assert.Equal(0, Alpha("Canvas/Pause"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(DialogueTime.IsPaused);
        Assert.False(Player.m_PreventPlayerFromLooking);

        // Q in the pause menu only raises Engine.QuitRequested, so the test clears it before
        // pressing R.
        Do("key Escape", "key Q");
        Assert.True(Engine.QuitRequested);
        Engine.QuitRequested = false;
        Do("key R");
        Assert.Equal("Fire", Application.loadedLevelName);
        // Restart loads Fire, and Day is either absent or 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Day", 1));
    }

    [Fact]
    public void EscapeGoesToTheOpenInventoryOrCancelsCleaning()
    {
        Start("Office");
        Do("send DayManager UpdateQuests", "key I");
        Assert.Equal(1, Alpha("Canvas/Inventory"));
        // With the inventory open, Escape closes it instead of opening the pause menu. The same
        // holds for an active cleaning.
        Do("key Escape");
        Assert.Equal(0, Alpha("Canvas/Inventory"));
        Assert.Equal(0, Alpha("Canvas/Pause"));

        Use("Coffee Stain");
        Assert.True(CleaningManager.instance.m_cleaning);
        Do("key Escape");
        Assert.False(CleaningManager.instance.m_cleaning);
        Assert.Equal(0, Alpha("Canvas/Pause"));
        Assert.Equal(0, Alpha("Canvas/Cleaning"));
        Assert.False(Player.m_PreventPlayerFromMoving);
    }

    [Fact]
    public void InventoryChoosesTheItemThatTheHudOffersToUse()
    {
        Start("Office");
        Do("send DayManager UpdateQuests", "key I");
        Assert.Equal("1. Screwdriver\n2. Money\n[Esc] Close", Text("Canvas/Inventory"));
        Do("key Alpha1");
        Assert.Equal("Screwdriver", InventoryManager.instance.m_currentItem.m_name);
        Do("goto Eva", "look Eva");
        Assert.Equal("[RMB] Use 'Screwdriver'", Text("Canvas/SelectorHUD/ActionWithItem"));
        // The screwdriver's action line shows red on Eva and Alt Submit starts nothing. On Reports
        // it shows white and Alt Submit uses Reports.
        Assert.Equal(Color.red, Get<Text>("Canvas/SelectorHUD/ActionWithItem").color);
        // The extra item line raises the HUD background height from 135 to 172.
        Assert.Equal(172, Get<RectTransform>("Canvas/SelectorHUD/BG").sizeDelta.y);
        Do("button \"Alt Submit\"");
        Assert.False(DialogueManager.IsConversationActive);
        Do("goto Reports", "look Reports");
        Assert.Equal(Color.white, Get<Text>("Canvas/SelectorHUD/ActionWithItem").color);
        Do("button \"Alt Submit\"", "wait 0.1");
        Assert.Null(Find("Reports"));
    }

    [Fact]
    public void ScrubbingCleansTheStainAndCompletesItsTask()
    {
        Start("Office");
        Do("send DayManager UpdateQuests");
        Use("Coffee Stain");
        Assert.Equal(1, Alpha("Canvas/Cleaning"));
        Assert.True(Player.m_PreventPlayerFromMoving);
        // Four presses leave the stain. The fifth removes it, marks quest 1 done and closes the
        // cleaning UI.
        for (int i = 0; i < 4; i++) Do("button Fire1");
        Assert.NotNull(Find("Coffee Stain"));
        Do("button Fire1");
        Assert.Null(Find("Coffee Stain"));
        Assert.True(DayManager.instance.m_quests[1].m_done);
        Assert.Equal(0, Alpha("Canvas/Cleaning"));
        Assert.False(Player.m_PreventPlayerFromMoving);
    }

    [Fact]
    public void ConversationCancelsCleaning()
    {
        Start("Office");
        Use("Coffee Stain");
        // Starting a conversation this way ends cleaning without removing the stain.
        DialogSystemTools.StartConversationAndCancelActive("Door");
        Assert.False(CleaningManager.instance.m_cleaning);
        Assert.Equal(0, Alpha("Canvas/Cleaning"));
        Assert.NotNull(Find("Coffee Stain"));
    }

    [Fact]
    public void NpcArrivingDuringARestrictedTalkCatchesThePlayer()
    {
        Start("Office");
        ActionRestrictedArea area = Get<ActionRestrictedArea>("Meeting Room");
        Assert.True(area.m_authorized);
        Use("Files");
        Assert.Equal("Ballantine's Files", DialogueManager.LastConversationStarted);
        // Rovensky entering the meeting room during the restricted files talk revokes
        // authorization, starts Gotcha and records the conversation among players caught. Leaving
        // the room restores authorization.
        Do("goto \"Meeting Room\" Rovensky", "wait 0.1");
        Assert.False(area.m_authorized);
        Assert.Equal("Gotcha", DialogueManager.LastConversationStarted);
        Assert.Equal(new[] { "Ballantine's Files" }, DayManager.instance.m_playersCaught);
        Do("goto \"Door Sopkowski\" Rovensky", "wait 0.1");
        Assert.True(area.m_authorized);
    }

    [Fact]
    public void ClockAdvancesAndStopsAtTheResults()
    {
        Start("Office");
        Wait(0.1f);
        Assert.Equal("09:00", Text("Canvas/Clock"));
        Wait(90);
        // 90 seconds of play move the clock from 09:00 to 10:30, one game minute per second.
        Assert.Equal("10:30", Text("Canvas/Clock"));
        Do("send DayManager UpdateQuests", "send DayManager EndDay");
        // After EndDay, another 60 seconds leave m_currentTime at 10.
        Wait(60);
        Assert.Equal(10, ClockManager.instance.m_currentTime);
    }
}
