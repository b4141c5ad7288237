/*
 * Dialogue UI that connects the custom controls to the Dialogue System's AbstractDialogueUI. Awake
 * builds the UI root from a CanvasGroup and creates the empty QTE controls. Start moves this
 * object under the scene object named "Canvas". Each Update keeps the NPC subtitle positioned and
 * drives the response menu.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;

[System.Serializable]
public class LantemexDialogueUI : AbstractDialogueUI {

	public CanvasGroup UIRootLayout;
	public LantemexDialogueControls dialogue;
	public LantemexAlertControls alert;
	
	private LantemexUIRoot uiRoot;
	private LantemexQTEControls QTEControls;
	
	public override AbstractUIRoot UIRoot { get { return uiRoot; } }

	public override AbstractDialogueUIControls Dialogue { get { return dialogue; } }

	public override AbstractUIQTEControls QTEs { get { return QTEControls; } }

	public override AbstractUIAlertControls Alert { get { return alert; } }

	public override void Awake() {
		base.Awake();
		FindControls();
	}

	private void FindControls() {
		// If no layout is assigned, it falls back to a CanvasGroup on this object.
		if (UIRootLayout == null) UIRootLayout = GetComponent<CanvasGroup>();
		uiRoot = new LantemexUIRoot (this.UIRootLayout);
		QTEControls = new LantemexQTEControls ();
	}
	
	public override void Start() {
		// Passing false keeps the local layout values instead of the world position when
		// reparenting.
		transform.SetParent( GameObject.Find("Canvas").transform, false);
		base.Start();
	}
	
	public override void Update() {
		base.Update();
		
		// The subtitle position follows the speaker while the NPC line or the response menu is
		// shown.
		if (dialogue.npcSubtitle.m_active || dialogue.responseMenu.m_active) {
			CanvasManager.instance.UpdateSubtitleLocation(dialogue.npcSubtitle);
		}
		
		// The response menu's Update is called here every frame, after the base update.
		dialogue.responseMenu.Update();
	}
}
