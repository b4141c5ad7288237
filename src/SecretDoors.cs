using UnityEngine;

/// <summary>
/// The secret passage: its walls (the children) slide aside, the first to the left and the second
/// to the right, and back.
/// </summary>
public class SecretDoors : MonoBehaviour
{
	public float m_offset = 40f;

	private Vector3[] m_closedPositions;

	private void Awake()
	{
		m_closedPositions = new Vector3[transform.childCount];
		for(int i = 0; i < transform.childCount; ++i)
		{
			m_closedPositions[i] = transform.GetChild(i).localPosition;
		}
	}

	public void Open()
	{
		for(int i = 0; i < m_closedPositions.Length; ++i)
		{
			transform.GetChild(i).localPosition = m_closedPositions[i] + Vector3.right * (i % 2 == 0 ? -m_offset : m_offset);
		}
	}

	public void Close()
	{
		for(int i = 0; i < m_closedPositions.Length; ++i)
		{
			transform.GetChild(i).localPosition = m_closedPositions[i];
		}
	}
}
