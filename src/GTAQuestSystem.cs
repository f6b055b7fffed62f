/*
 * Schedules quests on a repeating timer and publishes the offered quest to the UI through static
 * fields and events. Work runs every 0.5 s, starting 1 s after Awake; once the interval since
 * questTimeStamp has passed and no BaseQuest exists in the scene, it offers the main quest at the
 * saved "CurQuest" index plus any uncommitted completions, or a random quest once that list is
 * exhausted. Before that point it offers short sub-quests from a QuestList group. AcceptQuest
 * instantiates the offered prefab, and QuestCompletedInter advances saved progress, restarts the
 * timer and clears the offer. Static calls go through inst.
 */
using UnityEngine;
using System;

public class GTAQuestSystem : MonoBehaviour
{
	public static float curQuestTime = 0;
    public static int curGoldAd = 0;
    public static int curXPAd = 0;
    bool _curQuestAutostart = false;

	float _questInterval = 12;

	/// <summary>
	/// Counts main quests completed but not yet written to PlayerPrefs because the next quest
	/// autostarts; it is added to the saved index wherever the next index is computed.
	/// </summary>
	int _indexComplitedQuest = 0;

	public static Sprite curQuestIcon;

	public static event System.Action OnQuestAvaibaile;
	public static event System.Action OnSubQuestAvaibaile;
	public static event System.Action OnSubQuestHide;
	public static event System.Action OnQuestStarted;
	public static event System.Action<bool> OnQuestCompleted;


	public bool CurQuestAutostart {
        get {
            return _curQuestAutostart;
        }
    }

     public BaseQuest[] quests;
     public BaseQuest[] randomQuests;
    BaseQuest curQuest;
	public static GTAQuestSystem inst;

    /// <summary>
    /// Seconds at the end of each interval during which no sub-quest is offered.
    /// </summary>
    const float _subQuestTimeHide = 20; 

    //функция обертка для кал квеста, вызывать при нажатии принятия квеста
    public static void AcceptQuest() {
        inst.AcceptIter();
    }

    public static void DeclineQuest() {
    }

	public BaseQuest CurrentQuest {
		get{ return curQuest;}
	}

    void Awake() {
        inst = this;
        questTimeStamp = Time.time;
        questIsReady = false;
        // An absent "CurQuest" key reads as 0, so a fresh save starts with the first quest's
        // delay.
        _questInterval = GetQuestDeleyTime(PlayerPrefs.GetInt("CurQuest"));
        InvokeRepeating("Work", 1, 0.5f);
    }
    
    float GetQuestDeleyTime(int index) {
        // An index past the end uses the delay of a random entry from randomQuests; null entries
        // give a delay of 0.
        if (index > quests.Length - 1 || index < 0) {
            if (randomQuests != null) {
                BaseQuest q = randomQuests[UnityEngine.Random.Range(0, randomQuests.Length)];
                if (q) {
                    return q.StartDelayTime;
                }
                else
                    return 0;
            }
            else return 0;
        }
        else {
            BaseQuest curQ = quests[index];
            if (curQ) {
                return curQ.StartDelayTime;
            }
            else
                return 0;
        }
    }

	public static int GetCountEnemies(){
		// Assumes a quest has been accepted or offered.
		KillEnemiesJob killEnemiesJob = inst.CurrentQuest.GetComponentInChildren<KillEnemiesJob> ();
		if (killEnemiesJob)
			return killEnemiesJob.CountEnemes;
		else
			return 0;
	}

	static float questTimeStamp;
	static bool questIsReady;

    void Work() {
		
		// While a quest is offered or running, Work only mirrors its time and begin text. A
		// sub-quest offer (questIsReady false) is dropped once the window closes at stamp +
		// interval - 20 and no quest object exists; with stamp 100 and interval 60, it is dropped
		// after 140.
		if (curQuest) {
			curQuestTime = curQuest.time;
            curQuestBeginText = curQuest.begin_text;
			if (!questIsReady) {

                if (Time.time > questTimeStamp + _questInterval- _subQuestTimeHide && FindObjectOfType<BaseQuest>() == null)
                {
					curQuest = null;
					if (OnSubQuestHide != null)
						OnSubQuestHide ();
				}
			}
			return;
		}

		// With stamp 100 and interval 60, the main quest is prepared on the first tick after 160
		// when no BaseQuest exists.
		if (!questIsReady && Time.time > questTimeStamp + _questInterval && FindObjectOfType<BaseQuest>() == null) {
			PreperQuest ();
        } else if(Time.time < questTimeStamp + _questInterval-_subQuestTimeHide)
        {
            // Runs on ticks with no current offer before the window closes; once a sub-quest is
            // set, the early return above stops further picks.
            PreperSubQuest();
        }
		
	}

	public double GetTimeOut()
	{
		// Becomes negative once the interval has passed.
		return (questTimeStamp + _questInterval) - Time.time;
	}

	void AcceptIter() {
		// curQuest is replaced by the spawned instance at the world origin, so later reads of
		// CurrentQuest see the live object; sub-quests report to their QuestList group.
		curQuest = ((Transform)Instantiate(curQuest.transform, UnityEngine.Vector3.zero, new Quaternion())).GetComponent<BaseQuest>();
		// Uses the 1-based quest number, so saved index 2 with type taxi gives "quest_3_taxi".
		string eventString = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0) + 1, curQuest.questType.ToString());
		if (!questIsReady)
			curQuest.SetParentQuestList (QuestList.GetQuestList ("subQuestesGroup1_"));
		if (OnQuestStarted != null) {
			OnQuestStarted ();
		}

		MediatorUnityAnalytics.QuestAccept (eventString); 
    }

	public static string curQuestName=string.Empty;
    public static string curQuestDescr= string.Empty;
    public static string curQuestEndingText= string.Empty;
    public static string curQuestBeginText= string.Empty;

	public int GetProgerss()
	{
		return PlayerPrefs.GetInt ("CurQuest");
	}

	public void QuestCompletedInter(bool result, bool growProgress = true)
	{
		
		//QUEST COMPLETE EVENT
		string eventString = string.Format("quest_{0}_{1}", PlayerPrefs.GetInt("CurQuest", 0) + 1, curQuest.questType.ToString());
		if (result) {
			if (growProgress) {
				Debug.Log ("Cur quest = " + PlayerPrefs.GetInt ("CurQuest"));
				// Trace: saved 4, and index 5 autostarts, so the counter becomes 1 and nothing is
				// saved; after quest 5 succeeds the counter is 2, index 6 does not autostart, so 6
				// is saved and progress grows by 2.
				_indexComplitedQuest++;
				int nextCurQuestIndex = PlayerPrefs.GetInt ("CurQuest") + _indexComplitedQuest;
				if (nextCurQuestIndex < quests.Length) {
					bool autostartNextQuest = quests [nextCurQuestIndex].AutostartQuest;

					if (!autostartNextQuest) {
						PlayerPrefs.SetInt ("CurQuest", PlayerPrefs.GetInt ("CurQuest") + _indexComplitedQuest);
						AchievementsManager.AddProgress ("quests", _indexComplitedQuest);
						_indexComplitedQuest = 0;
					}
				} else {
					// Past the end of the list, everything pending is committed.
					PlayerPrefs.SetInt ("CurQuest", PlayerPrefs.GetInt ("CurQuest") + _indexComplitedQuest);
					AchievementsManager.AddProgress ("quests", _indexComplitedQuest);
					_indexComplitedQuest = 0;
				}

			}
				
			MediatorUnityAnalytics.QuestComplete (eventString);
		} else {
			MediatorUnityAnalytics.QuestFailed (eventString);
		}

		if (growProgress) {
			// The next main quest waits the start delay of the quest at the new effective index.
			_questInterval = GetQuestDeleyTime (PlayerPrefs.GetInt ("CurQuest") + _indexComplitedQuest);
			questTimeStamp = Time.time;
		}
		if(OnQuestCompleted!=null)
		OnQuestCompleted (result);
		// Clearing both lets Work schedule again.
		curQuest = null;
        questIsReady = false;
	}

	void PreperSubQuest(){

		BaseQuest curSubQuest = QuestList.GetRandomQuest ("subQuestesGroup1_");

		InitPublicParamOfQuest (curSubQuest, true);
    }

    void PreperQuest()
    {
		
        // The stamp is reset before selection, so an invalid index offers nothing and waits a full
        // interval again.
        questTimeStamp = Time.time;

        int index = _indexComplitedQuest + PlayerPrefs.GetInt("CurQuest");
        // The random fallback returns early and skips the autostart check below.
        if (index > quests.Length - 1 && randomQuests != null)
        {
			InitPublicParamOfQuest (randomQuests [UnityEngine.Random.Range(0, randomQuests.Length)]);
			return;

        }
        else
        {
			if (quests == null || index < 0 || index > quests.Length - 1 || quests [index] == null)
				return;
        }
			
		InitPublicParamOfQuest (quests [index]);

        if (CurQuestAutostart && questIsReady) {

			// Autostart quests are started through QuestUI without waiting for the player.
			QuestUI.Inst.AutoStartQuest ();
		
        }
        

    }

	/// <summary>
	/// Copies the quest into the static fields; isSubQuest decides questIsReady and which event
	/// fires, and a null quest leaves all state unchanged.
	/// </summary>
	void InitPublicParamOfQuest(BaseQuest quest, bool isSubQuest= false)
	{
		if (quest == null)
			return;
		curQuest = quest;
		curQuestName = quest.name;
		curQuestDescr = quest.descr;
		curQuestEndingText = quest.ending_text;
		curQuestBeginText = quest.begin_text;
		curQuestTime = quest.time;
		curQuestIcon = quest.icon;
		curGoldAd = quest.gold;
		curXPAd = quest.xp;
        _curQuestAutostart = quest.AutostartQuest;

        if (isSubQuest) {
			questIsReady = false;
			if (OnSubQuestAvaibaile != null)
				OnSubQuestAvaibaile ();
		}
        else {
			questIsReady = true;
			if (OnQuestAvaibaile != null)
				OnQuestAvaibaile ();
		}
			
	}
}
