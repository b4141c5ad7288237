/*
 * Locks the first-person controller during modal conversations and restores it when they end.
 * OnConversationStart saves the vertical look limits, freezes movement, clamps pitch and hides the
 * selector HUD, the cursor and this object's CustomSelector. OnConversationEnd puts those back.
 * Both act only when DialogSystemTools reports the current conversation as modal.
 */
using UnityEngine;

/// <summary>
/// Handles different camera modes for different kind of conversations
/// </summary>
public class ConversationCustomizer : MonoBehaviour
{
	private FPSController m_controller;
	private CursorHandler m_cursor;
	public bool m_savedPreventMoving;
	private float m_savedMinX;
	private float m_savedMaxX;
	private CustomSelector m_selector;

	/// <summary>
	/// Finds the scene's controller and cursor once; the CustomSelector must sit on this same
	/// GameObject.
	/// </summary>
	private void Start()
	{
		m_controller = FindObjectOfType<FPSController>();
		m_cursor = FindObjectOfType<CursorHandler>();
		m_selector = GetComponent<CustomSelector>();
	}

	public void OnConversationStart(Transform actor)
	{
		//If it is a modal Dialog (head conversation), player look is locked, if not panning is possible
		if(DialogSystemTools.IsCurrentConversationModal())
		{
			m_savedPreventMoving = m_controller.m_PreventPlayerFromMoving;
			m_controller.m_PreventPlayerFromMoving = true;
			m_savedMinX = m_controller.GetMouseLook().MinimumX;
			m_savedMaxX = m_controller.GetMouseLook().MaximumX;
			m_controller.GetMouseLook().MinimumX = -40;
			m_controller.GetMouseLook().MaximumX = 40;
			CanvasManager.instance.HideSelectorHUD();
			m_cursor.Hide();
			m_selector.enabled = false;
		}
	}

	public void OnConversationEnd(Transform actor)
	{
		if(DialogSystemTools.IsCurrentConversationModal())
		{
			// Movement comes back from the controller's default setting, not from
			// m_savedPreventMoving.
			m_controller.m_PreventPlayerFromMoving = !m_controller.m_DefaultCanPlayerMove;
			m_controller.GetMouseLook().MinimumX = m_savedMinX;
			m_controller.GetMouseLook().MaximumX = m_savedMaxX;
			m_cursor.State = CursorType.STATE_DEFAULT;
			m_cursor.Show();
			m_selector.enabled = true;
		}
	}
}
