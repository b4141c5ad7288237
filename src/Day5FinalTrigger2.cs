/*
 * When the player enters, stops Final1 for a hit sound, locks Keen's door and turns the view
 * toward Jerome. It then starts the Rhea_Final conversation and sends Rovensky to his final state.
 * Finally it starts Final2 and moves the handler to the next trigger.
 */
using UnityEngine;
using System.Collections;

public class Day5FinalTrigger2 : MonoBehaviour
{
	private void OnTriggerEnter(Collider a_collision)
	{
		if(a_collision.gameObject.GetComponent<FPSController>() != null)
		{
			SoundManager.instance.stop("Final1");
			SoundManager.instance.play("FinalHit");
			GameObject.Find("Jerome").GetComponent<NPCUsable>().enabled = false;
			GameObject.Find("Door Keen").GetComponent<DoorController>().ForceClose();
			GameObject.Find("Door Keen").GetComponent<DoorController>().m_locked = true;
			GameObject.Find("Door Keen").GetComponentInChildren<Door>().customConversationName = "Door_Final";
			GameObject.Find("Door Keen").GetComponentInChildren<Door>().HasRandomDescription = true;
			CanvasManager.instance.EnterCinematicMode();
			FindObjectOfType<FPSController>().StareAtPoint(GameObject.Find("Jerome").transform.position + Vector3.up * 12, 0.8f);
			DialogSystemTools.StartConversationAndCancelActive("Rhea_Final");

			// Send Rovensky to his final state
			GameObject.Find("Rovensky").GetComponent<NPCController>().GetFSM("FinalStates").SendEvent("ToFinal");

			// Disable dialog skipping
			CanvasManager.instance.DeactivateSkipDialog();

			StartCoroutine(cr_Meeting());
		}
	}

	private IEnumerator cr_Meeting()
	{
		// Dialog skipping stays off for three seconds: one before Final2 starts from volume 0, and
		// two more before it is reactivated and ProcessTrigger(1) runs.
		yield return new WaitForSeconds(1);
		SoundManager.instance.setVolume("Final2", 0);
		SoundManager.instance.play("Final2");
		SoundManager.instance.fade("Final2", 1, true);
		yield return new WaitForSeconds(2);
		// Enable dialog skipping
		CanvasManager.instance.ActivateSkipDialog();
		// Move on to the next trigger
		Day5FinalTriggerHandler.instance.ProcessTrigger(1);
	}
}
