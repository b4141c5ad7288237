/// <summary>
/// A day's special routine, found on its QuestItems/DayN object and run by DayManager.LaunchDay.
/// </summary>
public interface ICustomDayEvent
{
	void ProcessDay();
}
