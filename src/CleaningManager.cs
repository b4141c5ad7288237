using UnityEngine;

/// <summary>
/// Cleaning a stain: each Fire1 scrubs it once; when it is clean it leaves the scene, counting for
/// its task if it belongs to one. Cancelling leaves it as it is. Both ends give the controls back
/// through CanvasManager.StopClean.
/// </summary>
public class CleaningManager : MonoBehaviour
{
	public static CleaningManager instance { get; private set; }

	public bool m_cleaning;

	private Stain m_stain;

	private void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	public void StartCleaning(Stain a_stain)
	{
		m_stain = a_stain;
		m_cleaning = true;
	}

	public void CancelCleaning()
	{
		if(m_cleaning)
		{
			m_cleaning = false;
			CanvasManager.instance.StopClean();
		}
	}

	private void Update()
	{
		if(m_cleaning && Input.GetButtonDown("Fire1"))
		{
			SoundManager.instance.play("Scrub");
			if(--m_stain.m_dirt <= 0)
			{
				m_cleaning = false;
				m_stain.Cleaned();
				CanvasManager.instance.StopClean();
			}
		}
	}
}
