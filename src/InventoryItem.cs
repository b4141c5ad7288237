using UnityEngine;

/// <summary>
/// An item the player carries, a child of the InventoryManager.
/// </summary>
public class InventoryItem : MonoBehaviour
{
	public string m_name;
}
