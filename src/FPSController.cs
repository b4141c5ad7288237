using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The player: walks with the Horizontal and Vertical axes and looks with the mouse, unless
/// prevented. The camera is the child FirstPersonCharacter; the collider is on this object.
/// </summary>
public class FPSController : MonoBehaviour
{
	public bool m_PreventPlayerFromMoving;
	public bool m_PreventPlayerFromLooking;
	public bool m_DefaultCanPlayerMove = true;
	public float m_WalkSpeed = 100f;

	private MouseLook m_MouseLook = new MouseLook();
	private Transform m_Camera;
	private bool m_Staring;

	private void Awake()
	{
		m_PreventPlayerFromMoving = !m_DefaultCanPlayerMove;
		m_Camera = transform.FindChild("FirstPersonCharacter");
		m_MouseLook.Init(transform, m_Camera);
	}

	public MouseLook GetMouseLook()
	{
		return m_MouseLook;
	}

	private void Update()
	{
		if(!m_PreventPlayerFromLooking && !m_Staring)
		{
			m_MouseLook.LookRotation(transform, m_Camera);
		}
		if(!m_PreventPlayerFromMoving)
		{
			Vector3 move = transform.forward * CrossPlatformInputManager.GetAxis("Vertical") + transform.right * CrossPlatformInputManager.GetAxis("Horizontal");
			transform.position += move * m_WalkSpeed * Time.deltaTime;
		}
	}

	/// <summary>
	/// Turns the body and the camera towards a point over some seconds (at once for 0).
	/// </summary>
	public void StareAtPoint(Vector3 a_point, float a_duration)
	{
		StopAllCoroutines();
		StartCoroutine(cr_stare(a_point, a_duration));
	}

	private IEnumerator cr_stare(Vector3 a_point, float a_duration)
	{
		Vector3 dir = a_point - m_Camera.position;
		Quaternion bodyTarget = Quaternion.Euler(0, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0);
		Quaternion cameraTarget = Quaternion.Euler(-Mathf.Atan2(dir.y, Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z)) * Mathf.Rad2Deg, 0, 0);
		Quaternion bodyStart = transform.localRotation;
		Quaternion cameraStart = m_Camera.localRotation;
		float startTime = Time.time;
		m_Staring = true;
		while(Time.time - startTime < a_duration)
		{
			float t = (Time.time - startTime) / a_duration;
			transform.localRotation = Quaternion.Slerp(bodyStart, bodyTarget, t);
			m_Camera.localRotation = Quaternion.Slerp(cameraStart, cameraTarget, t);
			yield return null;
		}
		transform.localRotation = bodyTarget;
		m_Camera.localRotation = cameraTarget;
		m_MouseLook.Init(transform, m_Camera);
		m_Staring = false;
	}
}
