using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The reticle in the middle of the screen, drawn by the Text on this object.
/// </summary>
public class CursorHandler : MonoBehaviour
{
	private CursorType m_state;
	private Text m_reticle;

	private void Awake()
	{
		m_reticle = GetComponent<Text>();
		State = CursorType.STATE_DEFAULT;
	}

	public CursorType State
	{
		get { return m_state; }
		set
		{
			m_state = value;
			m_reticle.text = value == CursorType.STATE_OK ? "( + )" : "+";
		}
	}

	public void Show()
	{
		m_reticle.enabled = true;
	}

	public void Hide()
	{
		m_reticle.enabled = false;
	}
}
