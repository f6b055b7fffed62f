// A plain stand-in of the analytics service: each event is logged with its kind, not sent.
using UnityEngine;

public static class MediatorUnityAnalytics
{
	public static void QuestAccept(string eventName) { Debug.Log("Analytics QuestAccept " + eventName); }
	public static void QuestComplete(string eventName) { Debug.Log("Analytics QuestComplete " + eventName); }
	public static void QuestFailed(string eventName) { Debug.Log("Analytics QuestFailed " + eventName); }
}
