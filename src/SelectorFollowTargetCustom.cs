/*
 * On every GUI pass, moves the selector HUD to the usable currently chosen by the CustomSelector
 * on the same object.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class SelectorFollowTargetCustom : MonoBehaviour {
	
	private CustomSelector m_selector;
	
	// Use this for initialization
	void Start () {
		m_selector = GetComponent<CustomSelector>();
	}
	
	private void OnGUI() {
		// A Unity object is false here when it is null or destroyed.
		if (m_selector.CurrentUsable) {
			CanvasManager.instance.UpdateSelectHUDLocation(m_selector.CurrentUsable);
		}
	}
}
