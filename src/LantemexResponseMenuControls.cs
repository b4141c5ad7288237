/*
 * Shows the player's responses as numbered lines in one Text. While active, it turns a press of 1
 * to 9 into a click on that response, through the dialogue UI found on the target given to
 * ShowResponses.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

/// <summary>
/// The player's responses, listed one a line and picked with the number keys.
/// </summary>
[System.Serializable]
public class LantemexResponseMenuControls : AbstractUIResponseMenuControls {

	public Text line;
	public bool m_active;

	private Response[] m_responses = new Response[0];
	private AbstractDialogueUI m_dialogueUI;

	public override void SetActive(bool value) {
		m_active = value;
		if (line != null) line.enabled = value;
	}

	public override void ShowResponses(Subtitle subtitle, Response[] responses, Transform target) {
		m_responses = responses;
		m_dialogueUI = target.GetComponent<AbstractDialogueUI>();
		string text = string.Empty;
		for (int i = 0; i < responses.Length; ++i) {
			// The break goes only between lines, so two responses give "1. A\n2. B" with none
			// after the last.
			text += (i + 1) + ". " + responses[i].formattedText.text + (i + 1 < responses.Length ? "\n" : string.Empty);
		}
		LantemexDialogueTools.SetPlainText(line, text, Color.white);
	}

	public void Update() {
		if (!m_active) return;
		for (int i = 0; i < m_responses.Length && i < 9; ++i) {
			if (Input.GetKeyDown(KeyCode.Alpha1 + i)) {
				m_dialogueUI.OnClick(m_responses[i]);
				return;
			}
		}
	}
}
