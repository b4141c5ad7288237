/*
 * A coroutine fades the CanvasGroup on this object in, holds it, and then fades it out.
 * SetDurations must be called before Play so that the new timings take effect. The fades follow
 * DialogueTime, but the hold uses WaitForSeconds, which runs on scaled game time.
 */
using UnityEngine;
using System.Collections;
using PixelCrushers.DialogueSystem;

public class LantemexFader : MonoBehaviour
{

	private CanvasGroup group;
	public float fadeInDuration = 0.2f;
	public float showDuration = 1f;
	public float fadeOutDuration = 0.2f;
	public bool fadeOnEnable = true;
	
	private void Awake ()
	{
		// Needs a CanvasGroup on the same object, because SetAlpha writes to it.
		group = GetComponent<CanvasGroup> ();
	}
	
	public void SetDurations (float fadeInDuration, float showDuration, float fadeOutDuration)
	{
		this.fadeInDuration = fadeInDuration;
		this.showDuration = showDuration;
		this.fadeOutDuration = fadeOutDuration;
	}
	
	public IEnumerator Play ()
	{
		// Each play starts from transparent, so restarting a running fade jumps back to alpha 0.
		SetAlpha (0);
		
		
		float startTime = DialogueTime.time;
		float endTime = startTime + fadeInDuration;
		while (DialogueTime.time < endTime) {
			// Example: with a 0.2 fade-in, 0.1 seconds after the start the alpha is 0.5.
			SetAlpha (Mathf.InverseLerp(startTime, endTime, DialogueTime.time));
			yield return null;
		}
		SetAlpha(1);
		
		// A zero fade-out leaves the group fully visible with no hold and no fade.
		if (Tools.ApproximatelyZero(fadeOutDuration)) yield break;
				
		yield return new WaitForSeconds (showDuration);
		startTime = DialogueTime.time;
		endTime = startTime + this.fadeOutDuration;
		while (DialogueTime.time < endTime) {
			SetAlpha(1f - Mathf.InverseLerp(startTime, endTime, DialogueTime.time));
			yield return null;
		}
		SetAlpha(0);
	}
	
	private void SetAlpha (float alpha)
	{
		group.alpha = alpha;
	}
	
}
