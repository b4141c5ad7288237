/// <summary>
/// The money the player carries; its amount is the day's extra money.
/// </summary>
public class Money : InventoryItem
{
	public int m_amount;
}
