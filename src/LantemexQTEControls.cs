using System;
using PixelCrushers.DialogueSystem;

/// <summary>
/// QTE indicator controls implementation for Unity GUI. Customize for your UI system.
/// </summary>
[Serializable]
public class LantemexQTEControls : AbstractUIQTEControls
{
	/// <summary>
	/// QTEs are not shown by this UI; every method is a no-op.
	/// </summary>
	public override bool AreVisible { get { return false; } }

	public override void SetActive(bool value) { }
	public override void ShowIndicator(int index) { }
	public override void HideIndicator(int index) { }
	private bool IsQTEIndicatorVisible(int index) { return false; }
	private bool IsValidQTEIndex(int index) { return true; }
}
