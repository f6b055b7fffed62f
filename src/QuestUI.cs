using UnityEngine;

public class QuestUI : MonoBehaviour
{
	public static QuestUI Inst;

	void Awake() {
		Inst = this;
	}

	// Accepts the offered quest as the accept button does.
	public void AutoStartQuest() {
		GTAQuestSystem.AcceptQuest();
	}
}
