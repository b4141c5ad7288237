using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Root of the dialogue UI: shown and hidden through its CanvasGroup.
/// </summary>
[System.Serializable]
public class LantemexUIRoot : AbstractUIRoot {

	private CanvasGroup m_group;

	public LantemexUIRoot(CanvasGroup a_group) {
		m_group = a_group;
	}

	public override void Show() {
		LantemexDialogueTools.SetControlActive(m_group, true);
	}

	public override void Hide() {
		LantemexDialogueTools.SetControlActive(m_group, false);
	}
}
