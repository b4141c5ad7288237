using UnityEngine;

/// <summary>
/// Swings a door open by m_openAngle about Y and back; with m_autoClose it closes again by itself.
/// </summary>
public class DoorController : MonoBehaviour
{
	public bool m_locked;
	public bool m_autoClose;
	public float m_openAngle = 90f;
	public float m_autoCloseDelay = 2f;

	private Quaternion m_closedRotation;
	private float m_closeTime;

	public bool IsOpen { get; private set; }

	private void Awake()
	{
		m_closedRotation = transform.localRotation;
	}

	private void Update()
	{
		if(IsOpen && m_autoClose && Time.time >= m_closeTime)
		{
			ForceClose();
		}
	}

	public void ForceOpen()
	{
		IsOpen = true;
		m_closeTime = Time.time + m_autoCloseDelay;
		transform.localRotation = m_closedRotation * Quaternion.Euler(0, m_openAngle, 0);
	}

	public void ForceClose()
	{
		IsOpen = false;
		transform.localRotation = m_closedRotation;
	}
}
