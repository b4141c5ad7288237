/*
 * Shows a line's text and picks the scene's ConversationIntervenant whose actor name matches the
 * speaker, so that CanvasManager can place the line over it.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

/// <summary>
/// A subtitle line, placed over the speaker by CanvasManager through the speaker's
/// ConversationIntervenant.
/// </summary>
[System.Serializable]
public class LantemexSubtitleControls : AbstractUISubtitleControls {

	public Text line;
	public ConversationIntervenant subtitleIntervenant;
	public bool m_active;

	public override void SetActive(bool value) {
		m_active = value;
		if (line != null) line.enabled = value;
	}

	public override void SetSubtitle(Subtitle subtitle) {
		subtitleIntervenant = null;
		// Every intervenant is checked and the last match wins; with no match, the reset above
		// leaves the field null.
		foreach (ConversationIntervenant intervenant in Object.FindObjectsOfType<ConversationIntervenant>()) {
			if (intervenant.m_actorName == subtitle.speakerInfo.Name) subtitleIntervenant = intervenant;
		}
		LantemexDialogueTools.SetFormattedText(line, subtitle.formattedText, Color.white);
		CanvasManager.instance.UpdateSubtitleLocation(this);
	}
}
