/*
 * Shows dialogue alerts on a UI text line whose visibility is the enabled state of a background
 * Image. SetMessage writes the formatted text and sizes the background to the message length. It
 * then restarts a LantemexFader on the line and the panel, and pushes the inherited alertDoneTime
 * out to the end of the later fade.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.UnityGUI;

[Serializable]
public class LantemexAlertControls : AbstractUIAlertControls {

	public CanvasGroup panel;
	public Text line;
	public Image background;
	public Button continueButton;
	
	private Color defaultColor;
	private bool haveSavedDefaultColor;

	public override bool IsVisible {
		get { return this.background.enabled; }
	}

	public override void SetActive(bool value) {
		Debug.Log ("Setting Alert active :" + value);
		this.background.enabled = value;
	}

	public override void SetMessage(string message, float duration) {
		if (line != null) {
			Debug.Log ("Setting message for alert : " + message + " with duration :" + duration);
			// The line's colour is saved only once, on the first message, so emphasis colours set
			// later never become the default.
			if (!haveSavedDefaultColor) {
				defaultColor = this.line.color;
				haveSavedDefaultColor = true;
			}
			LantemexDialogueTools.SetFormattedText(line, FormattedText.Parse(message, DialogueManager.MasterDatabase.emphasisSettings), defaultColor);
			// Width grows with the character count: a 10-character message gives a 240 by 50
			// background.
			this.background.GetComponent<RectTransform>().sizeDelta = new Vector2 (message.Length * 20 + 40, 50);
			SetFadeDuration(line.gameObject, duration);
			if (panel != null) {
				SetFadeDuration(panel.gameObject, duration);
			}
		}
	}
	
	private void SetFadeDuration (GameObject go, float duration) {
		if (go != null) {
			LantemexFader fader = go.GetComponent<LantemexFader>();
			if (fader != null) {
				fader.SetDurations(fader.fadeInDuration, duration, fader.fadeOutDuration);
				// Taking the maximum lets the line and the panel each extend the done time.
				// Example: fades of 0.2 and a duration of 3 end 3.4 seconds from now.
				alertDoneTime = Mathf.Max(alertDoneTime, DialogueTime.time + fader.fadeInDuration + duration + fader.fadeOutDuration);
				// Coroutines can only start on active objects, so an inactive one keeps its new
				// durations without playing.
				if (go.activeInHierarchy) {
					fader.StopAllCoroutines();
					fader.StartCoroutine(fader.Play());
				}
			}
		}
	}
}
