/*
 * Applies the same modal-conversation lock as ConversationCustomizer: it saves movement and pitch
 * limits and hides the HUD, cursor and selector at start. At the end it restores movement and the
 * pitch limits and resets the cursor state, but leaves cursor visibility and the CustomSelector as
 * they are.
 */
using UnityEngine;

public class ConversationCustomizerFire : MonoBehaviour
{
	private FPSController m_controller;
	private CursorHandler m_cursor;
	private bool m_savedPreventMoving;
	private float m_savedMinX;
	private float m_savedMaxX;
	private CustomSelector m_selector;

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
			// Unlike ConversationCustomizer, movement returns to the value saved at start.
			m_controller.m_PreventPlayerFromMoving = m_savedPreventMoving;
			m_controller.GetMouseLook().MinimumX = m_savedMinX;
			m_controller.GetMouseLook().MaximumX = m_savedMaxX;
			m_cursor.State = CursorType.STATE_DEFAULT;
		}
	}
}
