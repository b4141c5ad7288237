/*
 * On player entry, turns the view toward Ballantine, moves the player along the Rhea_Final spline
 * and advances the handler. LaunchFinalFightConversation prepares both NPCs and starts the climax
 * conversation.
 */
using UnityEngine;
using System.Collections;

public class Day5FinalTrigger3 : MonoBehaviour
{
	private void OnTriggerEnter(Collider a_collision)
	{
		if(a_collision.gameObject.GetComponent<FPSController>() != null)
		{
			StartCoroutine(cr_Sequence());
		}
	}

	private IEnumerator cr_Sequence()
	{
		CanvasManager.instance.EnterCinematicMode();
		FindObjectOfType<FPSController>().StareAtPoint(GameObject.Find("Mr. Ballantine/Sprite/Head/Sprite/Subtitle").transform.position + Vector3.down * 16, 0.8f);
		yield return 0;
		Transform player = GameObject.Find("Player").transform;
		SWS.splineMove move = player.GetComponent<SWS.splineMove>();
		SWS.PathManager path = GameObject.Find("Rhea_Final").GetComponent<SWS.PathManager>();
		// The path's first waypoint is moved to where the player stands, so the spline starts from
		// the current position.
		path.waypoints[0].position = player.position;
		move.StartMove();
		yield return new WaitForEndOfFrame();
		move.Pause(0);
		move.Resume();
		Day5FinalTriggerHandler.instance.ProcessTrigger(2);
	}

	public void LaunchFinalFightConversation()
	{
		Transform ballantine = GameObject.Find("Mr. Ballantine").transform;
		// The stored rotation is the current yaw minus 90; for example, 180 becomes 90.
		ballantine.GetComponent<NPCController>().rotationBeforeConversation = Quaternion.Euler(ballantine.rotation.eulerAngles - 90 * Vector3.up);
		GameObject.Find("Mr. Ballantine").GetComponent<NPCController>().m_defaultTalkingBodyState = "EndingIdle";
		GameObject.Find("Rovensky").GetComponent<NPCController>().m_defaultTalkingBodyState = "EndingIdle";
		DialogSystemTools.StartConversationAndCancelActive("Climax Conversation");
	}
}
