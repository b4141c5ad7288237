using UnityEngine;
using System;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

public static class DialogSystemTools{
	/// <summary>
	/// Returns if the current conversation is with player.
	/// </summary>
	/// <returns><c>true</c>, if current conversation is with player, <c>false</c> otherwise.</returns>
	public static bool IsCurrentConversationWithPlayer()
	{
		// These helpers all throw if LastConversationStarted names no conversation in the master
		// database.
		return DialogueManager.MasterDatabase.GetCharacterType(DialogueManager.MasterDatabase.GetConversation(DialogueManager.LastConversationStarted).ActorID) == CharacterType.PC;
	}
	
	public static bool IsCurrentConversationWithPlayerRestricted()
	{
		// True only when the actor is the player character and the conversation's "Restricted"
		// field is true.
		return DialogueManager.MasterDatabase.GetCharacterType( DialogueManager.MasterDatabase.GetConversation( DialogueManager.LastConversationStarted ).ActorID ) == CharacterType.PC 
			&& DialogueManager.MasterDatabase.GetConversation( DialogueManager.LastConversationStarted ).LookupBool("Restricted");
	}

	/// <summary>
	/// Starts a conversation and cancel all active tasks (cleaning, toilet cleaning, ...)
	/// </summary>
	/// <param name="a_Title">A title.</param>
	public static void StartConversationAndCancelActive (string a_Title)
	{
		StartConversationAndCancelActive (a_Title, null, null, -1);
	}
	
	/// <summary>
	/// Starts a conversation and cancel all active tasks (cleaning, toilet cleaning, ...)
	/// </summary>
	/// <param name="a_Title">A title.</param>
	/// <param name="a_Actor">A actor.</param>
	/// <param name="a_Conversant">A conversant.</param>
	/// <param name="a_InitialDialogEntryID">A initial dialog entry I.</param>
	public static void StartConversationAndCancelActive (string a_Title, Transform a_Actor, Transform a_Conversant, int a_InitialDialogEntryID)
	{
		if (CleaningManager.instance != null) {
			CleaningManager.instance.CancelCleaning();
		}
		if (DialogueManager.IsConversationActive) {
			DialogueManager.StopConversation ();
		}
		
		if (a_Conversant != null) {
			if (a_Conversant.GetComponent<NPCController>() != null) {
				a_Conversant.GetComponent<NPCController>().MakePlayerStare();
			}
		}
		
		// -1 means start at the conversation's default entry.
		if (a_InitialDialogEntryID == -1) {
			DialogueManager.StartConversation (a_Title, a_Actor, a_Conversant);
		} else {
			DialogueManager.StartConversation (a_Title, a_Actor, a_Conversant, a_InitialDialogEntryID);
		}
	}
		
	public static bool IsConversationInvolvingPlayer(int a_ConversationID)
	{
		// True if either the actor or the conversant is the player character.
		return DialogueManager.MasterDatabase.GetCharacterType(DialogueManager.MasterDatabase.GetConversation(a_ConversationID).ActorID) == CharacterType.PC ||
			DialogueManager.MasterDatabase.GetCharacterType(DialogueManager.MasterDatabase.GetConversation(a_ConversationID).ConversantID) == CharacterType.PC;
	}
	
	/// <summary>
	/// Exists the conversation.
	/// </summary>
	/// <returns><c>true</c>, if conversation was existed, <c>false</c> otherwise.</returns>
	/// <param name="a_Conversation">A conversation.</param>
	public static bool ExistsConversation(string a_Conversation)
	{
		return DialogueManager.MasterDatabase.GetConversation(a_Conversation) != null;
	}
	
	/// <summary>
	/// Gets a entry in a random way
	/// </summary>
	/// <returns>The random dialog entry I.</returns>
	/// <param name="a_Conversation">A conversation.</param>
	public static int GetRandomDialogEntry(string a_Conversation)
	{
		int _result = -1;
		Conversation l_Conversation = DialogueManager.MasterDatabase.GetConversation(a_Conversation);
		if (l_Conversation != null) {
			List<DialogueEntry> l_DialogEntries = l_Conversation.dialogueEntries;
			
			int l_Index = 0;
			// Picks random entries until one is titled "Random"; if no entry has that title this
			// never ends, and an empty entry list throws.
			do {
				l_Index = UnityEngine.Random.Range(0, l_DialogEntries.Count);
			} while (l_DialogEntries[l_Index].Title != "Random");

			_result = l_DialogEntries[l_Index].id;
		}
		return _result;
	}
	
	/// <summary>
	/// Returns if the current conversation is modal
	/// </summary>
	/// <returns><c>true</c>, if current conversation is modal, <c>false</c> otherwise.</returns>
	public static bool IsCurrentConversationModal()
	{
		// Reads the conversation's "Modal" field.
		return DialogueManager.MasterDatabase.GetConversation(DialogueManager.LastConversationStarted).LookupBool("Modal");
	}
	
	public static Conversation GetActiveConversation()
	{
		return DialogueManager.MasterDatabase.GetConversation(DialogueManager.LastConversationStarted);
	}
}
