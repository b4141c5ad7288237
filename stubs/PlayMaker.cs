// Stand-in for PlayMaker: a state machine that follows the transitions the scene gives it and
// records its active state. Its actions are scene data and are not rebuilt here.
using System.Collections.Generic;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public string FsmName;
    public string ActiveStateName;
    /// <summary>"State/Event" (or "*/Event" from any state) to the next state.</summary>
    public Dictionary<string, string> transitions = new Dictionary<string, string>();

    public void SendEvent(string fsmEvent)
    {
        if (!enabled) return;
        string next;
        if (transitions.TryGetValue(ActiveStateName + "/" + fsmEvent, out next) || transitions.TryGetValue("*/" + fsmEvent, out next))
            ActiveStateName = next;
    }
}
