using UnityEngine;

/// <summary>
/// A named list of quests, such as the sub quests offered between main quests. Results of its
/// quests go through it and do not grow the main progress.
/// </summary>
public class QuestList : MonoBehaviour
{
	public string listName;
	public BaseQuest[] quests;

	public static QuestList GetQuestList(string name)
	{
		foreach (QuestList list in FindObjectsOfType<QuestList>()) {
			if (list.listName == name)
				return list;
		}
		return null;
	}

	public static BaseQuest GetRandomQuest(string name)
	{
		QuestList list = GetQuestList(name);
		if (list == null || list.quests == null || list.quests.Length == 0)
			return null;
		return list.quests[Random.Range(0, list.quests.Length)];
	}

	public void QuestCompleted(bool result)
	{
		GTAQuestSystem.inst.QuestCompletedInter(result, false);
	}
}
