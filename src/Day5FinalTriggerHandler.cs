using UnityEngine;

public class Day5FinalTriggerHandler : MonoBehaviour
{
	/// <summary>
	/// Handler whose children are the final triggers, in the order they fire.
	/// </summary>
	public static Day5FinalTriggerHandler instance { get; private set; }

	private void Awake()
	{
		//Singleton
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
		}
		instance = this;
	}

	/// <summary>
	/// Disable all triggers but the first one
	/// </summary>
	private void Start()
	{
		// Starts at 1, so only child 0 stays as authored. Child order must match the trigger
		// sequence.
		for(int i = 1; i < transform.childCount; ++i)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Disables the current trigger and enables the next one
	/// </summary>
	/// <param name="a_index">Index of the checkpoint we're at</param>
	public void ProcessTrigger(int a_index)
	{
		// a_index + 1 must be below childCount. GetChild throws past the last child, so the last
		// trigger must never call this.
		transform.GetChild(a_index).gameObject.SetActive(false);
		transform.GetChild(a_index + 1).gameObject.SetActive(true);
	}
}
