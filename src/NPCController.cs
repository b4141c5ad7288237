using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Drives a character's sprites: the body ("Sprite") and head ("Sprite/Head/Sprite") animators play
/// "Body_{Stand|Sit}_{Facing}_{State}" and "Head_{Facing}_{State}", the facing following the camera
/// as the billboards turn. While one of its conversations runs it takes m_defaultTalkingBodyState
/// and talks when it speaks; at the end bodystateBeforeConversation and rotationBeforeConversation
/// are restored.
/// </summary>
public class NPCController : MonoBehaviour
{
	public enum Facing { Front, Back, Left, Right }

	public bool m_sitting;
	public string m_defaultTalkingBodyState = "Idle";
	public string bodystateBeforeConversation = "Idle";
	public Quaternion rotationBeforeConversation;

	private string m_bodyState = "Idle";
	private string m_headState = "Idle";
	private Quaternion m_trackedRotation;
	private Facing m_facing;
	private bool m_inConversation;
	private tk2dSpriteAnimator m_body;
	private tk2dSpriteAnimator m_head;

	private void Awake()
	{
		m_body = transform.FindChild("Sprite").GetComponent<tk2dSpriteAnimator>();
		m_head = transform.FindChild("Sprite/Head/Sprite").GetComponent<tk2dSpriteAnimator>();
		rotationBeforeConversation = m_trackedRotation = transform.rotation;
	}

	private void Start()
	{
		m_facing = GetFacing();
		playClips();
	}

	private void Update()
	{
		if(!m_inConversation)
		{
			rotationBeforeConversation = m_trackedRotation = transform.rotation;
		}
		Facing facing = GetFacing();
		if(facing != m_facing)
		{
			m_facing = facing;
			playClips();
		}
	}

	/// <summary>
	/// Front when the character looks at the camera, Back when it turns away, else the side the
	/// camera sees.
	/// </summary>
	public Facing GetFacing()
	{
		if(Camera.main == null) return m_facing;
		Vector3 toCamera = Camera.main.transform.position - transform.position;
		Vector3 forward = transform.forward;
		float angle = Mathf.Atan2(forward.z * toCamera.x - forward.x * toCamera.z, forward.x * toCamera.x + forward.z * toCamera.z) * Mathf.Rad2Deg;
		if(Mathf.Abs(angle) <= 45) return Facing.Front;
		if(Mathf.Abs(angle) >= 135) return Facing.Back;
		return angle > 0 ? Facing.Right : Facing.Left;
	}

	private void playClips()
	{
		m_body.Play("Body_" + (m_sitting ? "Sit" : "Stand") + "_" + m_facing + "_" + m_bodyState);
		if(m_headState == "Empty")
		{
			m_head.Stop();
		}
		else
		{
			m_head.Play("Head_" + m_facing + "_" + m_headState);
		}
	}

	public void SetBodyState(string a_state)
	{
		m_bodyState = a_state;
		if(!m_inConversation)
		{
			bodystateBeforeConversation = a_state;
		}
		playClips();
	}

	public void SetHeadState(string a_state)
	{
		m_headState = a_state;
		playClips();
	}

	public void PlayHeadAnimation(string a_clip)
	{
		m_head.Play(a_clip);
	}

	public void LaunchConversation(string a_conversation)
	{
		DialogSystemTools.StartConversationAndCancelActive(a_conversation, null, transform, -1);
	}

	public void MakePlayerStare()
	{
		FindObjectOfType<FPSController>().StareAtPoint(GetComponent<ConversationIntervenant>().GetSubtitleLocation(), 0.5f);
	}

	public void SetEnableFSM(string a_name, bool a_enabled)
	{
		GetFSM(a_name).enabled = a_enabled;
	}

	public PlayMakerFSM GetFSM(string a_name)
	{
		foreach(PlayMakerFSM fsm in GetComponents<PlayMakerFSM>())
		{
			if(fsm.FsmName == a_name) return fsm;
		}
		return null;
	}

	private void OnConversationStart(Transform a_actor)
	{
		// Unless it was set for this conversation, the rotation to restore is the one it starts with.
		if(rotationBeforeConversation == m_trackedRotation)
		{
			rotationBeforeConversation = transform.rotation;
		}
		m_inConversation = true;
		m_bodyState = m_defaultTalkingBodyState;
		playClips();
	}

	private void OnConversationLine(Subtitle a_subtitle)
	{
		SetHeadState(a_subtitle.speakerInfo.transform == transform ? "Talk_Normal" : "Idle");
	}

	private void OnConversationEnd(Transform a_actor)
	{
		m_inConversation = false;
		transform.rotation = rotationBeforeConversation;
		m_headState = m_headState == "Empty" ? "Empty" : "Idle";
		SetBodyState(bodystateBeforeConversation);
	}
}
