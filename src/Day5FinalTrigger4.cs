/*
 * Fades to black on player entry and loads the Cave scene.
 */
using UnityEngine;
using System.Collections;

public class Day5FinalTrigger4 : MonoBehaviour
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
		CanvasManager.instance.SetFadeColor(Color.black);
		CanvasManager.instance.FadeOut(0.5f);
		// Waits as long as the 0.5 second fade before loading.
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Cave");
	}
}
