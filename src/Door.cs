using UnityEngine;

/// <summary>
/// The usable part of a door: opens or closes the DoorController above it, or, locked, starts its
/// conversation.
/// </summary>
public class Door : UsableCustom
{
	public override void OnUse(Transform a_actor)
	{
		DoorController door = transform.parent.GetComponent<DoorController>();
		if(door.m_locked)
		{
			base.OnUse(a_actor);
		}
		else if(door.IsOpen)
		{
			door.ForceClose();
		}
		else
		{
			door.ForceOpen();
		}
	}
}
