// The start: it does the host's part and no more. It builds one scene as the scene file would
// (objects inactive, fields set, then activated), plays frames, and gives a player's input.
using UnityEngine;

static class Program
{
	static GameObject Make(string name, GameObject parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	static void Main()
	{
		// Templates (prefabs) sit under an inactive root, so they never wake.
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		var comic = Make("EndingComic", prefabs);
		comic.AddComponent<RectTransform>();
		var questObject = Make("FindItems", prefabs);
		var quest = questObject.AddComponent<BaseQuest>();
		quest.name = "Find the weapons";
		quest.questType = BaseQuest.QuestType.find_item;
		quest.gold = 50;
		quest.xp = 20;
		quest.endingComix = comic.transform;
		var grenades = Make("Grenades", questObject).AddComponent<FindItemJob>();
		grenades.typeItem = FindItemJob.TYPE_ITEM.GRENADES;
		var molotov = Make("Molotov", questObject).AddComponent<FindItemJob>();
		molotov.typeItem = FindItemJob.TYPE_ITEM.MOLOTOV;
		molotov.itemCount = 3;
		molotov.gameObject.SetActive(false);
		grenades.next_obj = molotov.gameObject;

		var scene = new GameObject("Scene");
		scene.SetActive(false);
		Make("QuestSystem", scene).AddComponent<GTAQuestSystem>().quests = new[] { quest };
		Make("QuestUI", scene).AddComponent<QuestUI>();
		Make("GameMenu", scene).AddComponent<GameMenu>().userPanel = Make("UserPanel", scene);
		var player = Make("Player", scene);
		player.AddComponent<CharParameters_Kostil>();
		var collider = player.AddComponent<Collider>();

		var lottery = Make("Lottery", scene);
		lottery.AddComponent<SOLDEDEXWebView>().wvo = lottery.AddComponent<WebViewObject>();
		lottery.AddComponent<UIManager>().bannerHeight = 100;
		lottery.AddComponent<AppInfo>().AppUrl = "https://store.example/game";

		var exit = Make("ExitDialog", scene).AddComponent<MExit>();
		exit.accessBtn = Make("Yes", exit.gameObject).AddComponent<MButton>();
		exit.cancelBtn = Make("Cancel", exit.gameObject).AddComponent<MButton>();
		exit.text = Make("Text", exit.gameObject).AddComponent<MLabel>();
		exit.back = Make("Back", exit.gameObject);
		exit.back.AddComponent<MSprite>();
		scene.SetActive(true);

		while (!GTAQuestSystem.inst.CurrentQuest)
			PlayerLoop.Run(0.5f);
		Debug.Log("Offered: " + GTAQuestSystem.curQuestName + ", gold " + GTAQuestSystem.curGoldAd + ", xp " + GTAQuestSystem.curXPAd);
		GTAQuestSystem.AcceptQuest();
		PlayerLoop.Run(1);
		BaseQuest accepted = GTAQuestSystem.inst.CurrentQuest;
		accepted.GetComponentInChildren<FindItemJob>().SendMessage("OnTriggerEnter", collider);
		accepted.GetComponentInChildren<FindItemJob>().SendMessage("OnTriggerEnter", collider);
		PlayerLoop.Run(1);
		Debug.Log(string.Format("Gold {0}, xp {1}, grenades {2}, molotovs {3}, progress {4}",
			PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("xp"), CharParameters_Kostil.inst.InventarGrenades,
			CharParameters_Kostil.inst.InventarMolotov, GTAQuestSystem.inst.GetProgerss()));

		exit.accessBtn.SendMessage("OnClick");
	}
}
