/*
 * Bundles the dialogue panel, the NPC and PC subtitle controls and the response menu, and exposes
 * them through the Dialogue System's abstract control properties. Panel visibility goes through
 * LantemexDialogueTools.SetControlActive.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;

[System.Serializable]
public class LantemexDialogueControls : AbstractDialogueUIControls {
	
	public CanvasGroup panel;
	public LantemexSubtitleControls npcSubtitle;
	public LantemexSubtitleControls pcSubtitle;
	public LantemexResponseMenuControls responseMenu;

	public override AbstractUISubtitleControls NPCSubtitle { get { return npcSubtitle; } }

	public override AbstractUISubtitleControls PCSubtitle { get { return pcSubtitle; } }

	public override AbstractUIResponseMenuControls ResponseMenu { get { return responseMenu; } }

	
	public override void ShowPanel() {
		LantemexDialogueTools.SetControlActive(panel, true);
	}
	
	/// <summary>
	/// The base class updates its own controls first, then the panel is shown or hidden to match.
	/// </summary>
	public override void SetActive(bool value) {
		base.SetActive(value);
		LantemexDialogueTools.SetControlActive(panel, value);
	}
}
