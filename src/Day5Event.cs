/*
 * Sets up the scene for the last day and exposes the steps of its final sequence as public
 * methods. ProcessDay hides Keen, Rovensky and the blood, silences the other NPCs' state machines,
 * starts Jerome's final one, locks two doors and opens the secret doors. The Launch methods switch
 * Ballantine and Rovensky between named states, start Ballantine's spline walk and hand off to the
 * climax conversation. SaveDay stores progress through DayManager.
 */
using UnityEngine;
using System.Collections;
using PixelCrushers.DialogueSystem;
/// <summary>
/// Day 5 event. Sets up the last day and drives the steps of the final sequence.
/// </summary>
public class Day5Event : MonoBehaviour, ICustomDayEvent
{
	private GameObject m_rovensky;
	private GameObject m_blood;
	

	/// <summary>
	/// Rovensky and the blood are cached here because GameObject.Find skips inactive objects and
	/// ProcessDay deactivates both; later SetRovenskyActive(true) calls rely on these references.
	/// </summary>
	private void Start()
	{
		m_rovensky = GameObject.Find("Rovensky");
		m_blood = GameObject.Find("Blood Splatter");
	}

	public void ProcessDay()
	{
		Debug.Log("Entering Day 5");

		// Disable the sinister dude for now
		GameObject.Find("Jefferson Keen").SetActive(false);
		
		SetRovenskyActive(false);
		SetBloodActive(false);

		// Stop the others from talking
		GameObject.Find("Georges Sopkowski").GetComponent<NPCController>().SetEnableFSM("States", false);
		GameObject.Find("Eva").GetComponent<NPCController>().SetEnableFSM("States", false);
		GameObject.Find("Jan Ohlsen").GetComponent<NPCController>().SetEnableFSM("States", false);
		GameObject.Find("Jerome").GetComponent<NPCController>().SetEnableFSM("States", false);

		// Start up the Jerome thing
		GameObject.Find("Jerome").GetComponent<NPCController>().SetEnableFSM("FinalStates", true);
		GameObject.Find("Jerome").GetComponent<SWS.splineMove>().speed = 100;

		// Lock the meeting room
		GameObject.Find("Door Ballantine").GetComponent<DoorController>().m_locked = true;
		GameObject.Find("Door Meeting Room").GetComponent<DoorController>().m_locked = true;
		FindObjectOfType<SecretDoors>().Open();


	}

	public void SetRovenskyActive(bool a_active)
	{
		m_rovensky.SetActive(a_active);
	}

	public void SetBloodActive(bool a_active)
	{
		m_blood.SetActive(a_active);
	}

	/// <summary>
	/// Puts Ballantine and Rovensky into their ending states
	/// </summary>
	public void LaunchFinalFight()
	{
		CanvasManager.instance.ActivateSkipDialog();
		Debug.Log("Launching final fight");
		// Each NPC gets the state both as its current body state and in
		// bodystateBeforeConversation, so the two fields agree.
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetHeadState("Empty");
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetBodyState("Ending");
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().bodystateBeforeConversation = "Ending";
		GameObject.Find("Rovensky").GetComponent<NPCController>().SetHeadState("Empty");
		GameObject.Find("Rovensky").GetComponent<NPCController>().SetBodyState("Ending");
		GameObject.Find("Rovensky").GetComponent<NPCController>().bodystateBeforeConversation = "Ending";
	}

	/// <summary>
	/// Launch the conversation with Ballantine when the player is far enough from Rovensky
	/// </summary>
	public void LaunchConversationWithBallantine()
	{
		Transform player = GameObject.Find("Player").transform;
		// Only starts when the player is more than 100 units from Rovensky; at 100 or less nothing
		// happens and the call must come again.
		if(Vector3.Distance(player.position, GameObject.Find("Rovensky").transform.position) > 100)
		{
			CanvasManager.instance.DeactivateSkipDialog();
			DialogSystemTools.StartConversationAndCancelActive("Rhea_Final_Ballantine");
		}
	}

	public void LaunchTryShoot()
	{
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetHeadState("Empty");
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetBodyState("Shoot");
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().bodystateBeforeConversation = "Shoot";
		// Started by name, so renaming the coroutine breaks this call without a compile error.
		StartCoroutine("cr_preventPlayerFromMoving");
	}

	private IEnumerator cr_preventPlayerFromMoving()
	{
		// Movement is locked 0.1 seconds later, so any write to m_PreventPlayerFromMoving within
		// that window, such as a conversation end restoring it, is overridden.
		yield return new WaitForSeconds(0.1f);
		FindObjectOfType<FPSController>().m_PreventPlayerFromMoving = true;
	}

	public void LaunchPushButton()
	{
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetHeadState("Idle");
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().SetBodyState("EndingButton");
	}

	public void LaunchBallantineMove()
	{
		Debug.Log("Launching Ballantine's move");
		StartCoroutine(cr_ballantineMove());
	}

	private IEnumerator cr_ballantineMove()
	{
		Transform ballantine = GameObject.Find("Mr. Ballantine").transform;
		SWS.splineMove move = ballantine.GetComponent<SWS.splineMove>();
		move.StartMove();
		yield return new WaitForEndOfFrame();
		move.Pause(0);
		move.Resume();
		// The body state switches to WalkShotgun only after the spline has been paused and resumed
		// past this frame.
		ballantine.GetComponent<NPCController>().SetBodyState("WalkShotgun");
		ballantine.GetComponent<NPCController>().bodystateBeforeConversation = "WalkShotgun";
	}

	// Saves the day
	public void SaveDay()
	{
		// DayManager.SaveData stores m_Day + 1, so saving on day 5 writes 6; LoadData maps 6 back
		// to day 5 with m_lastDaySecondPart set, which starts the last phase directly.
		DayManager.instance.SaveData();
	}
}
