using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The office clock: from 9:00 the hour advances every m_secondsPerHour while it runs, and the
/// time shows on the Canvas' "Clock". StopTimer stops it; Deactivate locks time for good.
/// </summary>
public class ClockManager : MonoBehaviour
{
	public static ClockManager instance { get; private set; }

	public int m_currentTime = 9;
	public float m_secondsPerHour = 60f;

	private float m_minutes;
	private bool m_running = true;
	private Text m_display;

	private void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	private void Start()
	{
		m_display = GameObject.Find("Canvas/Clock").GetComponent<Text>();
	}

	private void Update()
	{
		if(m_running)
		{
			m_minutes += Time.deltaTime * 60f / m_secondsPerHour;
			while(m_minutes >= 60)
			{
				m_minutes -= 60;
				m_currentTime++;
			}
		}
		m_display.text = m_currentTime.ToString("00") + ":" + ((int)m_minutes).ToString("00");
	}

	public void StopTimer()
	{
		m_running = false;
	}

	public void Deactivate()
	{
		m_running = false;
	}
}
