/*
 * Tracks which NPCs are inside a trigger volume and marks the area authorized only while none are
 * present. When an NPC enters while the player is inside and a restricted conversation with the
 * player is running, the area records that conversation as caught and has the NPC start the
 * "Gotcha" conversation. Player presence is tracked through the FPSController on the collider's
 * root object.
 */
using UnityEngine;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;

public class ActionRestrictedArea : MonoBehaviour {
    public DoorController   m_door;
    public List<NPCController>      m_NPCs;
    
    public bool             m_authorized = true;

    bool                    isPlayerInside;

    // Use this for initialization
    void Start () {
        // Replaces any list assigned in the Inspector, so tracking always starts empty.
        m_NPCs = new List<NPCController>();
        updateState();
    }


    void OnTriggerEnter(Collider a_Collider)
    {
        NPCController collidingNPC = a_Collider.GetComponent<NPCController>();
        // IndexOf keeps each NPC in the list only once; an NPC that is already listed falls
        // through to the player check below.
        if (collidingNPC != null &&  m_NPCs.IndexOf(collidingNPC) == -1)
        {
            m_NPCs.Add(collidingNPC);
            if (isPlayerInside && DialogueManager.IsConversationActive && DialogSystemTools.IsCurrentConversationWithPlayerRestricted())
            {
                DayManager.instance.m_playersCaught.Add(DialogueManager.LastConversationStarted);
                collidingNPC.LaunchConversation("Gotcha");
                collidingNPC.MakePlayerStare();
            }
        }
        else if(a_Collider.transform.root.GetComponent<FPSController>() != null)
        {
            isPlayerInside = true;
        }
        updateState();
    }

    void OnTriggerStay(Collider a_Collider)
    {
        NPCController collidingNPC = a_Collider.GetComponent<NPCController>();
        if (collidingNPC != null && m_NPCs.IndexOf(collidingNPC) != -1)
        {
            m_authorized = false;
        }
        updateState();
    }

	void OnTriggerExit(Collider a_Collider)
	{
        NPCController collidingNPC = a_Collider.GetComponent<NPCController>();
        if (collidingNPC != null && m_NPCs.IndexOf(collidingNPC) != -1)
        {
            m_NPCs.Remove(collidingNPC);
        }
        else if (a_Collider.transform.root.GetComponent<FPSController>() != null)
        {
            isPlayerInside = false;
        }
        updateState();
    }
    
    void updateState()
    {
        m_authorized = m_NPCs.Count == 0;
    }
}
