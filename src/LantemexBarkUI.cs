/*
 * Displays barks on a single Text line, hiding the line by making its colour transparent rather
 * than disabling it. Bark sets the text, shows the line, starts an optional LantemexFader and sets
 * a countdown. Update then counts down and hides the line, unless it must wait for the sequence to
 * end, in which case OnBarkEnd hides it. IsPlaying reads and sets the same countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class LantemexBarkUI : MonoBehaviour, IBarkUI {
	
	public Text line;
	
	public Color defaultColor = Color.white;
	public bool includeName = false;
	public float duration = 4;
	public bool waitUntilSequenceEnds = false;
	public float fadeDuration = 0.5f;
	
	private LantemexFader fader;
	private float secondsLeft = 0;

	private void Awake() {
		if (line == null) line = GetComponentInChildren<Text>();
	}

	private void Start() {
		if (line != null) {
			fader = line.GetComponent<LantemexFader>();
			// The fader is turned off on enable, so it fades only when Bark starts it.
			if (fader != null) fader.fadeOnEnable = false;
			IsPlaying = false;
			hide();
		}
	}

	public void Bark(Subtitle subtitle) {
		if ((subtitle != null) && (line != null)) {
			if (includeName) {
				// This changes the subtitle's own text, so any other reader of that subtitle sees
				// the name prefix.
				subtitle.formattedText.text = string.Format("{0}: {1}", subtitle.speakerInfo.Name, subtitle.formattedText.text);
			}
			LantemexDialogueTools.SetFormattedText(line, subtitle.formattedText, defaultColor);
			show();
			this.StopAllCoroutines();
			if (fader != null) {
				fader.StopAllCoroutines();
				// When waiting for the sequence, the fade-out time is zero, so the fader holds
				// full alpha until OnBarkEnd hides the line.
				fader.SetDurations(fadeDuration, duration, waitUntilSequenceEnds ? 0 : fadeDuration);
				fader.StartCoroutine(fader.Play());
			}
			secondsLeft = duration;
		}
	}
	
	public bool IsPlaying { 
		get { return secondsLeft > 0; } 
		// Setting true restarts the countdown only if it has run out, and setting false ends it at
		// once.
		set {
			if (value) {
				if (secondsLeft <= 0) secondsLeft = duration;
			} else {
				secondsLeft = 0;
			}
		}
	}

	public void Update() {
		if (secondsLeft > 0) {
			secondsLeft -= Time.deltaTime;
			if (secondsLeft <= 0 && !waitUntilSequenceEnds ) { hide(); }
		}
	}

	private void OnBarkEnd(Transform actor) {
		hide();
	}

	private void show() {
		if (line != null) {
			line.color = Color.white;
		}
	}

	private void hide() {
		if (line != null) {
			line.color = Color.clear;
		}
	}
}
