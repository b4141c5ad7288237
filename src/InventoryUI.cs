using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory screen: I opens and closes it, Escape closes it; it lists the items and a number
/// key chooses the current one.
/// </summary>
public class InventoryUI : MonoBehaviour
{
	public bool m_visible;

	private void Start()
	{
		GetComponent<CanvasGroup>().alpha = 0;
	}

	private void Update()
	{
		if(m_visible)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.I))
			{
				close();
				return;
			}
			InventoryItem[] items = InventoryManager.instance.GetItems();
			// Keys exist only for 1 to 9, so with 12 items the last three are listed but can't be
			// picked.
			for(int i = 0; i < items.Length && i < 9; ++i)
			{
				if(Input.GetKeyDown(KeyCode.Alpha1 + i))
				{
					InventoryManager.instance.m_currentItem = items[i];
					close();
					FindObjectOfType<CustomSelector>().UpdateUsableSelected();
				}
			}
		}
		else if(Input.GetKeyDown(KeyCode.I) && !CanvasManager.instance.m_paused && !CanvasManager.instance.IsCinematicModeOn && !CleaningManager.instance.m_cleaning && !DialogueIsModal())
		{
			open();
		}
	}

	private bool DialogueIsModal()
	{
		return PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive && DialogSystemTools.IsCurrentConversationModal();
	}

	private void open()
	{
		string list = string.Empty;
		InventoryItem[] items = InventoryManager.instance.GetItems();
		for(int i = 0; i < items.Length; ++i)
		{
			list += (i + 1) + ". " + items[i].m_name + (items[i] == InventoryManager.instance.m_currentItem ? " *" : string.Empty) + "\n";
		}
		GetComponent<Text>().text = list + "[Esc] Close";
		GetComponent<CanvasGroup>().alpha = 1;
		CanvasManager.instance.BlockAllControls();
		m_visible = true;
	}

	private void close()
	{
		GetComponent<CanvasGroup>().alpha = 0;
		CanvasManager.instance.ReleaseAllControls();
		m_visible = false;
	}
}
