/*
 * Starts the final sequence of day 5 the first time anything enters its trigger, and
 * LaunchLastPhase repeats that setup when a save resumes there. Both paths open Ballantine's door
 * and force-close and lock the three office doors with a final conversation. They also stop the
 * office and typing sounds, start Final1, stop the clock, turn the player toward StarePoint and
 * show Rovensky. Then ProcessTrigger(0) makes the handler swap to the next trigger.
 */
using UnityEngine;
using System.Collections;

public class Day5FinalTrigger : MonoBehaviour
{
	private bool once = false;

	private void OnTriggerEnter(Collider a_collision)
	{
		// Unlike the later triggers it does not check for the player, so any collider starts it;
		// the flag keeps it to a single run.
		if(once) return;
		once = true;
		GameObject.Find("Door Ballantine").GetComponent<DoorController>().ForceOpen();
		string[] door = { "Door Jerome", "Door Ohlsen", "Door Sopkowski" };
		foreach(string d in door)
		{
			GameObject.Find(d).GetComponent<DoorController>().ForceClose();
			GameObject.Find(d).GetComponent<DoorController>().m_locked = true;
			GameObject.Find(d).GetComponentInChildren<Door>().customConversationName = "Door_Final";
			GameObject.Find(d).GetComponentInChildren<Door>().HasRandomDescription = true;
		}
		StartCoroutine(cr_GunshotSequence());
	}

	private IEnumerator cr_GunshotSequence()
	{
		// Let Jerome's door close by itself
		GameObject.Find("Door Jerome").GetComponent<DoorController>().m_autoClose = true;
		// Launch gunshot sound effect
		GameObject.Find("Gunshots").GetComponent<SoundManager>().play("Gunshot");
		// Stop the office ambience
		SoundManager.instance.stop("Office");
		// Stop all typewriter sound effects
		foreach(SoundManager sm in FindObjectsOfType<SoundManager>())
		{
			sm.stop("Typing");
		}
		// Get Jerome to run to the secret passage
		GameObject.Find("Jerome").GetComponent<NPCController>().GetFSM("FinalStates").SendEvent("ToFinal");
		// Wait for a second, then one more gunshot
		yield return new WaitForSeconds(1);
		GameObject.Find("Gunshots").GetComponent<SoundManager>().play("Gunshot");
		// Start the final music
		SoundManager.instance.setVolume("Final1", 0);
		SoundManager.instance.play("Final1");
		SoundManager.instance.fade("Final1", 1, true);
		// Lock time
		ClockManager.instance.Deactivate();
		CanvasManager.instance.EnterCinematicMode();
		FindObjectOfType<FPSController>().StareAtPoint(GameObject.Find("StarePoint").transform.position, 0.8f);
		FindObjectOfType<Day5Event>().SetRovenskyActive(true);
		// Move on to the next trigger
		Day5FinalTriggerHandler.instance.ProcessTrigger(0);
	}

	/// <summary>
	/// Launch last phase of day 5
	/// </summary>
	public void LaunchLastPhase()
	{
		// Reached from DayManager.cr_launchLastDay when day 5's second part is loaded; it skips
		// the gunshots and the volume reset and sends Jerome straight to 'Direct Death'.
		GameObject.Find("Door Ballantine").GetComponent<DoorController>().ForceOpen();
		string[] door = { "Door Jerome", "Door Ohlsen", "Door Sopkowski" };
		foreach(string d in door)
		{
			GameObject.Find(d).GetComponent<DoorController>().ForceClose();
			GameObject.Find(d).GetComponent<DoorController>().m_locked = true;
			GameObject.Find(d).GetComponentInChildren<Door>().customConversationName = "Door_Final";
			GameObject.Find(d).GetComponentInChildren<Door>().HasRandomDescription = true;
		}
		SoundManager.instance.stop("Office");
		foreach(SoundManager sm in FindObjectsOfType<SoundManager>())
		{
			sm.stop("Typing");
		}
		SoundManager.instance.play("Final1");
		SoundManager.instance.fade("Final1", 1, true);
		// Lock time
		ClockManager.instance.Deactivate();
		FindObjectOfType<FPSController>().StareAtPoint(GameObject.Find("StarePoint").transform.position, 0.8f);
		FindObjectOfType<Day5Event>().SetRovenskyActive(true);
		GameObject.Find("Jerome").GetComponent<NPCController>().GetFSM("FinalStates").SendEvent("Direct Death");
		// Jerome is placed at Waypoint 7 of Jerome_Work_Final, facing yaw 270.
		GameObject.Find("Jerome").transform.position = GameObject.Find("Jerome_Work_Final/Waypoint 7").transform.position;
		GameObject.Find("Jerome").transform.eulerAngles = Vector3.up * 270;
		Debug.Log("Launching last phase");
		Day5FinalTriggerHandler.instance.ProcessTrigger(0);
		
	}

	
}
