using UnityEngine;

/// <summary>
/// A stain: using it launches the cleaning, which takes m_dirt scrubs.
/// </summary>
public class Stain : UsableCustom
{
	public int m_dirt = 5;

	public override void OnUse(Transform a_actor)
	{
		CanvasManager.instance.LaunchClean(this);
	}

	public void Cleaned()
	{
		if(IsTask())
		{
			DayManager.instance.ProcessQuest(this);
		}
		gameObject.SetActive(false);
	}
}
