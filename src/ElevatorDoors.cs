using UnityEngine;

/// <summary>
/// The elevator's doors: Open rings and plays their "Open" animation.
/// </summary>
public class ElevatorDoors : MonoBehaviour
{
	public void Open()
	{
		SoundManager.instance.play("ElevatorDing");
		GetComponent<Animator>().Play("Open");
	}
}
