/*
 * Connects the Dialogue System's Selector events to the selector HUD and the cursor, and reacts
 * only to UsableCustom objects. Start must subscribe the handlers before any events arrive. Every
 * frame, Update sets the selector's custom position to the screen centre.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class SelectorCustomizer : MonoBehaviour {
	
	private Camera m_camera;
	private Selector m_selector;
	private CursorHandler m_cursor;

	void Start () {
		m_camera = Camera.main;
		m_cursor = FindObjectOfType(typeof(CursorHandler)) as CursorHandler;
		m_selector = GetComponent<Selector> ();
		registerSelectorListener ();
	}

	private void registerSelectorListener() {
		m_selector.SelectedUsableObject += selectUsable;
		m_selector.DeselectedUsableObject += unselectUsable;
	}
	
	private void selectUsable(Usable a_usable){
		// Only UsableCustom and its subclasses are handled, and any other Usable is ignored.
		if( a_usable.GetType().Equals(typeof(UsableCustom)) || a_usable.GetType().IsSubclassOf(typeof(UsableCustom))) {
			
			// This hides the HUD during any active conversation with the player, modal or not.
			if(!DialogueManager.IsConversationActive || !DialogSystemTools.IsCurrentConversationWithPlayer()) {
				UsableCustom t_Usable = (UsableCustom)a_usable;
				CanvasManager.instance.ShowSelectorHUD(t_Usable);
				m_cursor.State = CursorType.STATE_OK;
			}
		}
	}
	
	private void unselectUsable(Usable a_usable){
		if( a_usable.GetType().Equals(typeof(UsableCustom)) || a_usable.GetType().IsSubclassOf(typeof(UsableCustom))) {
			UsableCustom t_Usable = (UsableCustom)a_usable;
			m_cursor.State = CursorType.STATE_DEFAULT;
			t_Usable.StopSelectedFeedback();
			CanvasManager.instance.HideSelectorHUD();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The centre is recomputed every frame, so it follows screen size changes.
		m_selector.CustomPosition = m_camera.ViewportToScreenPoint (new Vector3(0.5f, 0.5f, 0.5f));
	}
}
