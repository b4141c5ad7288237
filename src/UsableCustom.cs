using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

/// <summary>
/// A usable of the office: using it starts its conversation; inside a task container
/// (QuestItems/DayN/TaskM) it also counts for the task and leaves the scene.
/// </summary>
public class UsableCustom : Usable
{
	public string customConversationName;
	public bool HasRandomDescription;
	// Names of the inventory items this usable accepts
	public List<string> m_acceptedItems = new List<string>();

	/// <summary>
	/// A task of the day can be selected only once DayManager has given the day's tasks.
	/// </summary>
	public bool CanSelect()
	{
		return enabled && gameObject.activeInHierarchy && (!IsTask() || DayManager.instance == null || DayManager.instance.m_quests != null);
	}

	public bool IsInteractableWithCurrentItem()
	{
		return InventoryManager.instance.m_currentItem != null && m_acceptedItems.Contains(InventoryManager.instance.m_currentItem.m_name);
	}

	/// <summary>
	/// The only selection feedback is the selector HUD, which the selectors hide themselves.
	/// </summary>
	public void StopSelectedFeedback()
	{
	}

	public virtual void OnUse(Transform a_actor)
	{
		string conversation = string.IsNullOrEmpty(customConversationName) ? name : customConversationName;
		if(DialogSystemTools.ExistsConversation(conversation))
		{
			DialogSystemTools.StartConversationAndCancelActive(conversation, a_actor, transform, HasRandomDescription ? DialogSystemTools.GetRandomDialogEntry(conversation) : -1);
		}
		if(IsTask())
		{
			DayManager.instance.ProcessQuest(this);
			gameObject.SetActive(false);
		}
	}

	public void OnUseWithItem(Transform a_actor)
	{
		if(IsInteractableWithCurrentItem())
		{
			OnUse(a_actor);
		}
	}

	protected bool IsTask()
	{
		Transform day = transform.parent == null ? null : transform.parent.parent;
		return day != null && day.name.StartsWith("Day") && day.parent != null && day.parent.name == "QuestItems";
	}
}
