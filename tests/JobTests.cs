using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The code keeps its state in statics (GTAQuestSystem.inst, its events, PlayerPrefs), so tests run
// one at a time, each in a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	readonly StringWriter log = new StringWriter();
	// Templates (prefabs) sit under an inactive root, so they never wake.
	readonly GameObject prefabs;

	public JobTests()
	{
		SceneManager.LoadScene("Test");
		PlayerPrefs.DeleteAll();
		Screen.SetResolution(1280, 720, false);
		Console.SetOut(log);
		prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
	}

	static GameObject Make(string name, GameObject parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	// Sets a field as the scene file does, private ones too.
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	BaseQuest Quest(string name, float delay = 5, bool autostart = false)
	{
		var quest = Make(name, prefabs).AddComponent<BaseQuest>();
		Set(quest, "_startDelayTime", delay);
		Set(quest, "_AutostartQuest", autostart);
		return quest;
	}

	static GTAQuestSystem QuestSystem(BaseQuest[] quests, BaseQuest[] randomQuests = null)
	{
		var scene = new GameObject("Scene");
		scene.SetActive(false);
		Make("QuestUI", scene).AddComponent<QuestUI>();
		Make("GameMenu", scene).AddComponent<GameMenu>().userPanel = Make("UserPanel", scene);
		var system = Make("QuestSystem", scene).AddComponent<GTAQuestSystem>();
		system.quests = quests;
		system.randomQuests = randomQuests;
		scene.SetActive(true);
		return system;
	}

	// Waits for the offer and accepts it as the offer's button does.
	static BaseQuest Accept()
	{
		for (int i = 0; i < 200 && !GTAQuestSystem.inst.CurrentQuest; i++)
			PlayerLoop.Run(0.5f);
		GTAQuestSystem.AcceptQuest();
		PlayerLoop.Run(0.1f);
		return GTAQuestSystem.inst.CurrentQuest;
	}

	static int[] Totals()
	{
		return new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("xp"), PlayerPrefs.GetInt("CurQuest"), PlayerPrefs.GetInt("quests") };
	}

	[Fact]
	public void MainQuestIsOfferedAfterItsDelayAcceptedAndPaid()
	{
		BaseQuest quest = Quest("Main");
		quest.questType = BaseQuest.QuestType.find_item;
		quest.gold = 50;
		quest.xp = 20;
		quest.endingComix = Make("Comic", prefabs).AddComponent<RectTransform>();
		GTAQuestSystem system = QuestSystem(new[] { quest });
		Assert.Equal(5, system.GetTimeOut(), 3);
		PlayerLoop.Run(4.5f);
		Assert.False(system.CurrentQuest);
		PlayerLoop.Run(1.5f);
		Assert.Same(quest, system.CurrentQuest);
		Assert.Equal(50, GTAQuestSystem.curGoldAd);

		BaseQuest instance = Accept();
		Assert.Equal("Main(Clone)", instance.gameObject.name);
		instance.Completed(true);
		PlayerLoop.Run(0.1f);
		Assert.False(instance);
		Assert.Equal(new[] { 50, 20, 1, 1 }, Totals());
		Assert.Equal(1, system.GetProgerss());
		Assert.Contains("QuestAccept quest_1_find_item", log.ToString());
		Assert.Contains("QuestComplete quest_1_find_item", log.ToString());
		RectTransform comic = GameMenu.Instance.userPanel.GetComponentInChildren<RectTransform>();
		Assert.Equal("Comic(Clone)", comic.name);
		Assert.Equal(Vector3.one, comic.localScale);
	}

	[Fact]
	public void QuestFailsWhenItsTimeRunsOutAndTheIntervalRestarts()
	{
		BaseQuest quest = Quest("Timed");
		quest.time = 3;
		GTAQuestSystem system = QuestSystem(new[] { quest });
		BaseQuest instance = Accept();
		PlayerLoop.Run(2.7f);
		Assert.True(instance);
		PlayerLoop.Run(0.4f);
		Assert.False(instance);
		Assert.False(system.CurrentQuest);
		Assert.Contains("QuestFailed quest_1_none", log.ToString());
		Assert.Equal(0, system.GetProgerss());
		Assert.InRange(system.GetTimeOut(), 4.7, 5);
	}

	[Fact]
	public void AutostartedQuestDefersSavingAndPaysDoubleGoldOnly()
	{
		BaseQuest chained = Quest("Chained", 5, true);
		chained.gold = 10;
		chained.xp = 7;
		GTAQuestSystem system = QuestSystem(new[] { Quest("First"), chained, Quest("Last") });
		Accept().Completed(true);
		PlayerLoop.Run(0.1f);
		Assert.Equal(0, system.GetProgerss());

		PlayerLoop.Run(6);
		BaseQuest instance = system.CurrentQuest;
		Assert.Equal("Chained(Clone)", instance.gameObject.name);
		instance.Completed(true);
		PlayerLoop.Run(0.1f);
		Assert.Equal(new[] { 20, 7, 2, 2 }, Totals());
	}

	[Fact]
	public void SubQuestsComeFromTheirListUntilTwentySecondsBeforeTheMainOffer()
	{
		BaseQuest sub = Quest("Sub");
		sub.gold = 5;
		var list = new GameObject("SubQuests").AddComponent<QuestList>();
		list.listName = "subQuestesGroup1_";
		list.quests = new[] { sub };
		float start = Time.time;
		GTAQuestSystem system = QuestSystem(new[] { Quest("Main", 60) });

		BaseQuest instance = Accept();
		Assert.Equal("Sub(Clone)", instance.gameObject.name);
		instance.Completed(true);
		PlayerLoop.Run(0.1f);
		Assert.Equal(new[] { 5, 0, 0, 0 }, Totals());
		Assert.Contains("QuestComplete quest_1_none", log.ToString());

		PlayerLoop.Run(start + 39.5f - Time.time);
		Assert.Same(sub, system.CurrentQuest);
		PlayerLoop.Run(1);
		Assert.False(system.CurrentQuest);
	}

	[Fact]
	public void RandomQuestIsOfferedOnceTheMainListIsDone()
	{
		PlayerPrefs.SetInt("CurQuest", 1);
		BaseQuest random = Quest("Random", 2);
		GTAQuestSystem system = QuestSystem(new[] { Quest("Done") }, new[] { random });
		PlayerLoop.Run(3);
		Assert.Same(random, system.CurrentQuest);
	}

	[Fact]
	public void KillQuestCountsLivingEnemies()
	{
		BaseQuest quest = Quest("Kill");
		var job = Make("Job", quest.gameObject).AddComponent<KillEnemiesJob>();
		for (int i = 0; i < 3; i++)
			Make("Enemy", job.gameObject).AddComponent<CharLife>();
		QuestSystem(new[] { quest });
		Accept().GetComponentInChildren<CharLife>().CurrentHealth = 0;
		Assert.Equal(2, GTAQuestSystem.GetCountEnemies());
	}

	FindItemJob Pickup(BaseQuest quest, FindItemJob.TYPE_ITEM type)
	{
		var job = Make(type.ToString(), quest.gameObject).AddComponent<FindItemJob>();
		job.typeItem = type;
		return job;
	}

	static Collider Player()
	{
		var player = new GameObject("Player");
		player.AddComponent<CharParameters_Kostil>().InventarGrenades = 4;
		return player.AddComponent<Collider>();
	}

	[Fact]
	public void ChainedPickupsReplaceTheInventoryAndTheLastCompletesTheQuest()
	{
		BaseQuest quest = Quest("Find");
		FindItemJob grenades = Pickup(quest, FindItemJob.TYPE_ITEM.GRENADES);
		FindItemJob molotov = Pickup(quest, FindItemJob.TYPE_ITEM.MOLOTOV);
		molotov.itemCount = 3;
		molotov.gameObject.SetActive(false);
		grenades.next_obj = molotov.gameObject;
		GTAQuestSystem system = QuestSystem(new[] { quest });
		Collider player = Player();
		BaseQuest instance = Accept();

		instance.GetComponentInChildren<FindItemJob>().SendMessage("OnTriggerEnter", new GameObject("Stranger").AddComponent<Collider>());
		Assert.Equal(4, CharParameters_Kostil.inst.InventarGrenades);
		instance.GetComponentInChildren<FindItemJob>().SendMessage("OnTriggerEnter", player);
		Assert.Equal(10, CharParameters_Kostil.inst.InventarGrenades);
		instance.GetComponentInChildren<FindItemJob>().SendMessage("OnTriggerEnter", player);
		PlayerLoop.Run(0.1f);
		Assert.Equal(3, CharParameters_Kostil.inst.InventarMolotov);
		Assert.False(instance);
		Assert.Equal(1, system.GetProgerss());
	}

	[Fact]
	public void BombCompletesTheQuestThreeSecondsAfterTheBlast()
	{
		BaseQuest quest = Quest("Bomb");
		FindItemJob bomb = Pickup(quest, FindItemJob.TYPE_ITEM.BLOW);
		bomb.deleay = 1;
		bomb.gameObject.AddComponent<MeshRenderer>();
		bomb.goBomb = Make("Bomb", quest.gameObject);
		bomb.goBlow = Make("Blast", quest.gameObject);
		bomb.goBlow.SetActive(false);
		bomb.goBlowObject = Make("Wall", quest.gameObject);
		QuestSystem(new[] { quest });
		Collider player = Player();
		BaseQuest instance = Accept();
		FindItemJob job = instance.GetComponentInChildren<FindItemJob>();

		job.SendMessage("OnTriggerEnter", player);
		Assert.False(job.GetComponent<MeshRenderer>().enabled);
		PlayerLoop.Run(1.1f);
		Assert.True(job.goBlow.activeSelf);
		Assert.False(job.goBlowObject.activeSelf);
		PlayerLoop.Run(2.8f);
		Assert.True(instance);
		PlayerLoop.Run(0.2f);
		Assert.False(instance);
	}

	BaseQuest Watched()
	{
		BaseQuest quest = Quest("Protect");
		var target = Make("Target", quest.gameObject);
		target.AddComponent<CharLife>();
		target.AddComponent<CarLife>();
		target.AddComponent<IndicateObjOnMap>();
		target.AddComponent<IsDieThenQuestFail>();
		Make("Talk", quest.gameObject).AddComponent<TalkingWithNPC>();
		QuestSystem(new[] { quest });
		return Accept();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DeathOfTheWatchedPersonOrCarFailsTheQuest(bool person)
	{
		BaseQuest instance = Watched();
		IndicateObjOnMap marker = instance.GetComponentInChildren<IndicateObjOnMap>();
		if (person)
			instance.GetComponentInChildren<CharLife>().CurrentHealth = 0;
		else
			instance.GetComponentInChildren<CarLife>().CurrentHealth = 0;
		PlayerLoop.Run(2.1f);
		Assert.False(instance);
		Assert.Contains("QuestFailed quest_1_none", log.ToString());
		Assert.False(marker.enabled);
	}

	[Fact]
	public void TalkingStopsTheWatch()
	{
		BaseQuest instance = Watched();
		instance.GetComponentInChildren<TalkingWithNPC>().OnStartTalking.Invoke();
		instance.GetComponentInChildren<CharLife>().CurrentHealth = 0;
		PlayerLoop.Run(2.1f);
		Assert.True(instance);
		Assert.False(instance.GetComponentInChildren<IsDieThenQuestFail>());
	}

	[Fact]
	public void WindowComesToTheFrontOneAboveTheHighestCanvasAndCloses()
	{
		var window = new GameObject("Window");
		var other = new GameObject("Other").AddComponent<Canvas>();
		other.sortingOrder = 5;
		window.AddComponent<BaseWindow>();
		Assert.Equal(6, window.GetComponent<Canvas>().sortingOrder);
		Assert.True(window.transform.GetSiblingIndex() > other.transform.GetSiblingIndex());
		window.SendMessage("Show");
		Assert.Equal(7, window.GetComponent<Canvas>().sortingOrder);
		window.SendMessage("Close");
		PlayerLoop.Run(0.1f);
		Assert.False(window);
	}

	[Fact]
	public void ExitDialogAsksThenQuitsThroughTheAdOrHides()
	{
		var dialog = new GameObject("Exit");
		dialog.SetActive(false);
		MExit exit = dialog.AddComponent<MExit>();
		exit.accessBtn = Make("Yes", dialog).AddComponent<MButton>();
		exit.cancelBtn = Make("Cancel", dialog).AddComponent<MButton>();
		exit.text = Make("Text", dialog).AddComponent<MLabel>();
		exit.back = Make("Back", dialog);
		exit.back.AddComponent<MSprite>();
		dialog.SetActive(true);
		PlayerLoop.Run(0.1f);
		Assert.Equal("Are you sure?", exit.text.text);
		Assert.Equal(0.5f, exit.back.GetComponent<MSprite>().alpha);

		exit.accessBtn.SendMessage("OnClick");
		Assert.Contains("Application.Quit", log.ToString());
		exit.cancelBtn.SendMessage("OnClick");
		Assert.False(dialog.activeSelf);
	}

	static Renderer Rendered<T>(string name, params Material[] materials) where T : Renderer
	{
		var renderer = new GameObject(name).AddComponent<T>();
		renderer.sharedMaterials = materials;
		return renderer;
	}

	[Fact]
	public void ShaderMenuItemsMarkStandardAndMissingMaterials()
	{
		var tools = new GameObject("Tools");
		tools.AddComponent<PrintShadersOnScene>();
		Renderer standard = Rendered<MeshRenderer>("Standard", new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")));
		Renderer custom = Rendered<SkinnedMeshRenderer>("Custom", new Material(Shader.Find("Custom")));
		tools.SendMessage("FindShaders");
		Assert.Single(standard.GetComponentsInChildren<PrintShadersOnScene>());
		Assert.Null(custom.GetComponent<PrintShadersOnScene>());

		Renderer missing = Rendered<MeshRenderer>("Missing", new Material(null));
		tools.SendMessage("PrintShaders");
		Assert.NotNull(missing.GetComponent<PrintShadersOnScene>());
		Assert.Contains("Custom", log.ToString());
		tools.SendMessage("PrintUnicalShaders");
		Assert.EndsWith("4" + Environment.NewLine, log.ToString());
	}

	[Fact]
	public void LotteryPageLeavesRoomForTheBannerAndBackLoadsTheMenu()
	{
		Screen.SetResolution(2560, 1440, false);
		var page = new GameObject("Lottery");
		page.SetActive(false);
		WebViewObject view = page.AddComponent<WebViewObject>();
		page.AddComponent<SOLDEDEXWebView>().wvo = view;
		page.AddComponent<UIManager>().bannerHeight = 100;
		page.AddComponent<AppInfo>().AppUrl = "store-url";
		page.SetActive(true);
		PlayerLoop.Run(0.1f);
		Assert.Equal(new[] { 25, 140, 25, 225 }, new[] { view.left, view.top, view.right, view.bottom });
		Assert.EndsWith("?app_key=" + Application.bundleIdentifier + "&self_url=store-url", view.url);

		page.SendMessage("BackButton_OnClick");
		Assert.False(page);
		Assert.Contains("Loaded scene Menu", log.ToString());
	}
}
