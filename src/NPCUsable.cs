using UnityEngine;

/// <summary>
/// Using an NPC launches its conversation, named after it unless customConversationName is set.
/// </summary>
public class NPCUsable : UsableCustom
{
	public override void OnUse(Transform a_actor)
	{
		GetComponent<NPCController>().LaunchConversation(string.IsNullOrEmpty(customConversationName) ? name : customConversationName);
	}
}
