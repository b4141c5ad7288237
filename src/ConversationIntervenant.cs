using UnityEngine;

/// <summary>
/// Holds a conversation participant's actor name and the location of its subtitle
/// </summary>
public class ConversationIntervenant : MonoBehaviour
{
	public string m_actorName;
	public Transform m_subtitleLocation;


	public Vector3 GetSubtitleLocation()
	{
		// m_subtitleLocation must be assigned. It is read on each call, so the result follows a
		// moving anchor.
		return m_subtitleLocation.position;
	}
}
