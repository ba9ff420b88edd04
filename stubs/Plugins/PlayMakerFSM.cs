// Stand-in for the PlayMaker plug-in's state machine component. The game only broadcasts events to
// every state machine; the scenes here hold no state machine graphs, so the broadcast is printed.
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public static void BroadcastEvent(string fsmEventName)
    {
        Debug.Log("PlayMaker: broadcast " + fsmEventName);
    }
}
