using UnityEngine;
using UnityEngine.Events;

public class TalkingWithNPC : MonoBehaviour
{
	// Raised when talking with the NPC starts.
	public UnityEvent OnStartTalking = new UnityEvent();
}
