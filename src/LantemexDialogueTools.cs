/*
 * Static helpers that the custom dialogue UI classes share: one toggles a control's visibility,
 * and two write text and colour onto a UI Text.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.UnityGUI;

[Serializable]
public static class LantemexDialogueTools {

	/// <summary>
	/// A CanvasGroup is changed only through its alpha, which goes to 1 or 0; its other settings
	/// are left as they are.
	/// </summary>
	public static void SetControlActive(UnityEngine.Object control, bool value) {
		if (control != null) {
			if (control.GetType() == typeof(MonoBehaviour)
				&& ((MonoBehaviour)control).gameObject != null) {
				// It's a GameObject
				GameObject go = ((MonoBehaviour)control).gameObject;
				// SetActive is called only when the state actually changes.
				if (value && !go.activeSelf) {
					go.SetActive(true);
				} else if (!value && go.activeSelf) {
					go.SetActive(false);
				}
			} else if (control.GetType() == typeof(CanvasGroup)) {
				// It's a CanvasGroup:
				((CanvasGroup)control).alpha = value ? 1f : 0f;
			}
		}
	}

	public static void SetFormattedText(Text line, FormattedText formattedText, Color defaultColor) {
		if (formattedText != null) {
			// The whole line takes the colour of the first emphasis, or the default colour when
			// there is none; later emphases are not applied.
			SetPlainText(line, formattedText.text, (formattedText.emphases.Length > 0) ? formattedText.emphases[0].color : defaultColor);
		}
	}

	public static void SetPlainText(Text line, string text, Color color) {
		if (line != null) {
			line.text = text;
			line.color = color;
		}
	}

}
