using UnityEngine;

/// <summary>
/// Holds the items (its children) and the one the player currently holds out.
/// </summary>
public class InventoryManager : MonoBehaviour
{
	public static InventoryManager instance { get; private set; }

	public InventoryItem m_currentItem;

	private void Awake()
	{
		if(instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	public InventoryItem[] GetItems()
	{
		return GetComponentsInChildren<InventoryItem>();
	}

	public InventoryItem GetItem(string a_name)
	{
		foreach(InventoryItem item in GetItems())
		{
			if(item.m_name == a_name) return item;
		}
		return null;
	}
}
