/*
 * A quest component that counts its time limit down every frame and reports failure when it runs
 * out, or reports the result passed to Completed by other code. Results go to the QuestList set
 * through SetParentQuestList when there is one, otherwise to the global quest system, and the
 * object destroys itself after reporting. On success it grants gold (doubled for autostart
 * quests), optional XP, and can show an ending comic under the game menu's user panel.
 */
using UnityEngine;

public class BaseQuest : MonoBehaviour
{

    public QuestType questType;

	public string name = "test";
	public string begin_text = "test";
	public string descr = "test";
	public string ending_text = "test";

	public float time = 100;
    [SerializeField] bool _AutostartQuest = false;

	[SerializeField] float _startDelayTime = 5;
	QuestList _parentQuestList;

	[HideInInspector]
	public bool DoubleBonus = false;

	public int gold = 0 ;
	public int xp = 0;

	public Sprite icon;
	public Transform endingComix;

	float startTime;

	public bool AutostartQuest {
        get {
            return _AutostartQuest;
        }
    }

    public float StartDelayTime {
        get {
			
            return _startDelayTime;
        }
    }

	// Use this for initialization
	void Start () {
		// startTime keeps the authored limit so Update can tell whether there is a limit at all: a
		// quest authored with time 0 or less never times out.
		startTime = time;
        if (AutostartQuest) {
            // Autostart quests pay double gold in Completed, so gold 50 pays 100.
            DoubleBonus = true;
		}


	}

	// Update is called once per frame
	void Update () {
		if (startTime > 0) {
			time -= Time.deltaTime;
			// With time 100, this fires after about 100 seconds of frames; it reports failure
			// directly rather than through Completed, so no reward is granted.
			if (time < 0) {
				if (_parentQuestList != null)
					_parentQuestList.QuestCompleted (false);
				else
					GTAQuestSystem.inst.QuestCompletedInter (false);
				Destroy (gameObject);
			}
		}
	}


	public void SetParentQuestList(QuestList questList){
		_parentQuestList = questList;
	}

	public void Completed(bool result)
	{
		
		if (_parentQuestList != null)
			_parentQuestList.QuestCompleted (result);
		else
			GTAQuestSystem.inst.QuestCompletedInter (result);

		if (result) {
            int bonusDubler = 1;
			if (DoubleBonus) {
				bonusDubler = 2;
			}


			AchievementsManager.AddGold(bonusDubler * gold);
			if (xp > 0)
				AchievementsManager.AddXP (xp);
			// After reparenting, the scale is reset to one and both offsets are zeroed so the
			// comic stretches to fill the panel.
			if (endingComix) {
				Transform comix = (Transform)Instantiate (endingComix);
				comix.SetParent (GameMenu.Instance.userPanel.transform);
				comix.GetComponent<RectTransform> ().localScale = Vector3.one;
				comix.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
				comix.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			}
		}
		// Runs for both success and failure, after the result has been reported.
		Destroy(gameObject);
	}

	public enum QuestType {
		none,
		complex, 
		custom,
        taxi,
        kill_man,
        buy_item,
        racing,
        save_from_fire,
        goto_eatery, 
        goto_cinema,
        hold_position,
        find_item,
        stop_car,
        steal_car,
        escape,
        burn,
        goto_point
    }
}
