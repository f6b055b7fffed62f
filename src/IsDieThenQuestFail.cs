/*
 * Fails the current quest when the character or vehicle on this object has no health left,
 * checking every two seconds, and then hides its map marker. If a conversation starts with the NPC
 * talker under the same parent, or if any quest completes, the component removes itself instead.
 * OnDisable hides the marker and drops both subscriptions.
 */
using UnityEngine;

public class IsDieThenQuestFail : MonoBehaviour
{
    private CharLife charLife;
    private CarLife carLife;

    private IndicateObjOnMap indicateObjOnMap;
    
    private TalkingWithNPC talkingWithNPC;
    
    private float lastTime = 0;

    private void Awake()
    {
        charLife = GetComponent<CharLife>();
        carLife = GetComponent<CarLife>();
        indicateObjOnMap = GetComponent<IndicateObjOnMap>();
        
        var parent = transform.parent;
        // The search starts at the parent, so it finds a talker on this object or on a sibling.
        talkingWithNPC = parent.GetComponentInChildren<TalkingWithNPC>();
        
        if (talkingWithNPC)
        {
            talkingWithNPC.OnStartTalking.AddListener(OnStartTalking);
        }
    }

    private void OnStartTalking()
    {
        // Setting enabled to false runs OnDisable at once, before the deferred Destroy.
        enabled = false;
        
        Destroy(this);
    }

    private void Update()
    {
        lastTime += Time.deltaTime;
        if (lastTime >= 2)
        {
            // Resetting to zero discards any time past two seconds.
            lastTime = 0;
            
            if (charLife && charLife.CurrentHealth <=0)
            {
                GTAQuestSystem.inst.CurrentQuest.Completed(false);
                if (indicateObjOnMap)
                {
                    indicateObjOnMap.enabled = false;
                }
                
                // Disabling stops polling, so later frames don't report the failure again.
                enabled = false;
            }

            if (carLife && carLife.CurrentHealth <=0)
            {
                GTAQuestSystem.inst.CurrentQuest.Completed(false);
                if (indicateObjOnMap)
                {
                    indicateObjOnMap.enabled = false;
                }
                
                enabled = false;
            }
        }
    }

    private void OnEnable()
    {
        GTAQuestSystem.OnQuestCompleted += QuestComplete;
    }

    private void OnDisable()
    {
        if (indicateObjOnMap)
        {
            indicateObjOnMap.enabled = false;
        }

        GTAQuestSystem.OnQuestCompleted -= QuestComplete;
        
        if (talkingWithNPC)
        {
            talkingWithNPC.OnStartTalking.RemoveListener(OnStartTalking);
        }
    }

    private void QuestComplete(bool result)
    {
        Destroy(this);
    }
}
