using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PixelCrushers.DialogueSystem;
using UnityStandardAssets.CrossPlatformInput;

public class DayManager : MonoBehaviour
{
	public class Quest
	{
		public string m_title;
		public bool m_done;
	}

	/// <summary>
	/// Read as days[m_Day - 1], so m_Day must be between 1 and 6.
	/// </summary>
	private string[] days = { "March, 15th", "March, 16th", "March, 17th", "March, 18th", "March, 19th", "March, 22th" };
	// Current day
	public int m_Day = 1;

	public int m_speedAmount = 20;
	public int m_extraMoney = 15;
	// Quests of the current day
	public List<Quest> m_quests;
	private int m_questsCompleted;
	// Total amount
	public int m_totalAmount;
	public int m_taskAmount;

	public bool m_readyToNextDay;
	public DialogueDatabase database;
	public string[] m_savedActorFields = { "Progress", "Money", "SpecialAction1", "SpecialAction2" };
	public List<string> m_playersCaught;
	public bool m_lastDaySecondPart;

	public static DayManager instance { get; private set; }

	private void Awake()
	{
		//Singleton
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
		}
		instance = this;

		// Runs in Awake so LoadData has set m_Day before Start calls LaunchDay.
		InitializeDay();
	}

	private void Start()
	{
		LaunchDay();
	}

	private void Update()
	{
		if(m_readyToNextDay)
		{
			//Go to the next day
			if(CrossPlatformInputManager.GetButtonDown("Submit"))
			{
				proceedToNextDay();
			}
		}
	}

	/// <summary>
	/// Show ending screen and calculate results
	/// </summary>
	public void EndDay()
	{
		GameObject.Find("ElevatorDoors").GetComponent<ElevatorDoors>().Open();
		int completed = GetCompletedTasks();
		// 5 points per completed task.
		m_taskAmount += completed * 5;
		// Given only when every quest is done (also when there are none). It is integer math
		// clamped to 0..20: time 15 gives 10*9/6 = 15, and 12 or earlier gives 20.
		m_speedAmount = m_quests.Count == completed ? Mathf.Clamp(10 * (24 - ClockManager.instance.m_currentTime) / 6, 0, 20) : 0;
		// The Money item's amount, or 0 when the player holds none.
		m_extraMoney = InventoryManager.instance.GetItem("Money") == null ? 0 : ((Money)InventoryManager.instance.GetItem("Money")).m_amount;

		CanvasManager.instance.ShowResults();
	}

	public string GetCurrentDate()
	{
		return days[m_Day - 1] + " - Day " + m_Day;
	}

	public void LaunchDay()
	{
		// QuestItems/Day{m_Day} must exist and be active. InitializeDay leaves only this one
		// active, and Find returns null for inactive objects.
		if(GameObject.Find("QuestItems/Day" + m_Day).GetComponent<ICustomDayEvent>() != null)
		{
			// Execute the special routine of the day, if applicable
			GameObject.Find("QuestItems/Day" + m_Day).GetComponent<ICustomDayEvent>().ProcessDay();
		}
		if(m_lastDaySecondPart)
		{
			StartCoroutine(cr_launchLastDay());
		}
		else
		{
			StartCoroutine(cr_launchDay());
		}
	}

	private IEnumerator cr_launchLastDay()
	{
		CanvasManager.instance.SetFadeColor(Color.black);
		CanvasManager.instance.FadeIn(0);
		yield return new WaitForSeconds(0.1f);
		FindObjectOfType<Day5FinalTrigger>().LaunchLastPhase();
		Vector3 pos = GameObject.Find("Player").transform.position;
		// Takes x and z from FinalTriggers and keeps the player's own height.
		pos.x = GameObject.Find("FinalTriggers").transform.position.x;
		pos.z = GameObject.Find("FinalTriggers").transform.position.z;
		GameObject.Find("Player").transform.position = pos;
		CanvasManager.instance.FadeIn(1.5f);
		yield return new WaitForSeconds(1.0f);
	}

	private IEnumerator cr_launchDay()
	{
		CanvasManager.instance.FadeIn(0);
		CanvasManager.instance.ShowDate();
		yield return new WaitForSeconds(1.5f);
		CanvasManager.instance.FadeIn(1.5f);
		yield return new WaitForSeconds(1.0f);
		CanvasManager.instance.HideDate();
		FindObjectOfType<ElevatorDoors>().Open();
	}

	/// <summary>
	/// Acquire tasks from the quest item of the dialogue database. Also show an alert!
	/// </summary>
	public void UpdateQuests()
	{
		Item questItem = database.GetItem("Quest - Day " + m_Day);
		// Entries are numbered from 1: "Entry 1" to "Entry {Entry Count}".
		int questCount = questItem.LookupInt("Entry Count");
		m_quests = new List<Quest>();
		for(int i = 0; i < questCount; ++i)
		{
			Quest quest = new Quest();
			quest.m_title = questItem.LookupValue("Entry " + (i + 1));
			quest.m_done = false;
			m_quests.Add(quest);
		}

		DialogueManager.ShowAlert("Tasks updated");
	}

	/// <summary>
	/// Gets things ready for today
	/// </summary>
	public void InitializeDay()
	{
		m_playersCaught = new List<string>();
		m_taskAmount = 0;
		LoadData();
		// Deactivate QuestItems
		for(int i = 0; i < days.Length; ++i)
		{
			if(GameObject.Find("QuestItems/Day" + (i + 1)) != null)
			{
				// Missing day objects are skipped. Every other day's object is hidden.
				GameObject.Find("QuestItems/Day" + (i + 1)).gameObject.SetActive(m_Day == i + 1);
			}
		}

		DialogueLua.SetVariable("CurrentDay", m_Day);
	}

	/// <summary>
	/// Launch next day
	/// </summary>
	private void proceedToNextDay()
	{
		// Saves before the reload, so the reloaded scene reads the next day. Only the first Submit counts.
		m_readyToNextDay = false;
		SaveData();
		StartCoroutine(cr_proceedToNextDay());
	}

	private IEnumerator cr_proceedToNextDay()
	{
		SoundManager.instance.fadeAll(2, false);

		CanvasManager.instance.FadeOut(1.0f);
		yield return new WaitForSeconds(2.0f);
		// The same scene is reloaded, and Awake then loads the new Day value.
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// Load both global day progress AND per-character progress
	/// </summary>
	public void LoadData()
	{
		m_Day = PlayerPrefs.GetInt("Day", 1);
		m_totalAmount = PlayerPrefs.GetInt("Total", 0);
		// A stored 6 is the day 5 checkpoint, not a sixth day.
		if(m_Day == 6)
		{
			m_Day = 5;
			m_lastDaySecondPart = true;
		}
		// Loads all actor progress
		foreach(var a in DialogueManager.MasterDatabase.actors)
		{
			foreach(var f in m_savedActorFields)
			{
				// Progress defaults to 1, every other field to 0.
				DialogueLua.SetActorField(a.Name, f, PlayerPrefs.GetInt(a.Name + "_" + f, (f == "Progress" ? 1 : 0)));
			}
		}
	}

	/// <summary>
	/// Save both global days progress AND per-character progress
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetInt("Day", m_Day + 1);
		// The stored Total is the running total plus today's speed, money and task amounts.
		// m_totalAmount itself is not changed here.
		PlayerPrefs.SetInt("Total", m_totalAmount + m_speedAmount + m_extraMoney + m_taskAmount);
		// Actors
		foreach(var a in DialogueManager.MasterDatabase.actors)
		{
			// Progress goes up only for actors with HasSpoken. Each call raises it again.
			if(DialogueLua.GetActorField(a.Name, "HasSpoken").AsBool)
			{
				DialogueLua.SetActorField(a.Name, "Progress", DialogueLua.GetActorField(a.Name, "Progress").AsInt + 1);
			}
			foreach(var f in m_savedActorFields)
			{
				// Stored under "{actor}_{field}" as ints.
				PlayerPrefs.SetInt(a.Name + "_" + f, DialogueLua.GetActorField(a.Name, f).AsInt);
			}
		}
	}

	/// <summary>
	/// Completes current quest
	/// </summary>
	/// <param name="a_Usable">The object one of those under the quest container</param>
	public void ProcessQuest(UsableCustom a_Usable)
	{
		// Completes only when this is the last UsableCustom left under its parent.
		if(a_Usable.transform.parent.GetComponentsInChildren<UsableCustom>().Length == 1)
		{
			// The parent name is four characters followed by a 1-based number, e.g. a suffix of 3
			// gives index 2.
			CompleteQuest(int.Parse(a_Usable.transform.parent.name.Substring(4)) - 1);
		}
	}

	/// <summary>
	/// Sets a quest as done
	/// </summary>
	public void CompleteQuest(int a_QuestIndex)
	{
		// Counts calls, not distinct quests, so completing the same index twice counts twice.
		m_questsCompleted++;
		DialogueManager.ShowAlert("Task completed", 2.0f);
		if(m_questsCompleted == m_quests.Count)
		{
			StartCoroutine(cr_AlertEndOfDay());
		}
		m_quests[a_QuestIndex].m_done = true;
	}

	private IEnumerator cr_AlertEndOfDay()
	{
		yield return new WaitForSeconds(2.5f);
		DialogueManager.ShowAlert("All tasks completed", 2.0f);
		yield return new WaitForSeconds(2.5f);
		DialogueManager.ShowAlert("Go to elevator to end day", 2.0f);
		// The elevator button becomes usable about 5 s after the final task.
		GameObject.Find("ElevatorButton").GetComponent<BoxCollider>().enabled = true;
	}


	/// <summary>
	/// Returns amount of tasks done
	/// </summary>
	public int GetCompletedTasks()
	{
		int sum = 0;
		for(int i = 0; i < m_quests.Count; ++i)
		{
			if(m_quests[i].m_done)
			{
				sum++;
			}
		}
		return sum;
	}
}
