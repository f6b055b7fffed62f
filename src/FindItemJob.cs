/*
 * A trigger step of a quest that fires when a collider carrying CharParameters_Kostil enters. It
 * either sets the player's grenade or molotov stock, or for BLOW arms a timed bomb; afterwards it
 * activates next_obj as the following step or completes the parent BaseQuest with success.
 */
using UnityEngine;

public class FindItemJob : MonoBehaviour {
	public TYPE_ITEM typeItem;
	public GameObject next_obj;
	public GameObject goBlow;
	public GameObject goBlowObject;
	public GameObject goBomb;
	public int itemCount = 10;
	public float deleay = 5;

	public enum TYPE_ITEM{
		NONE,
		MOLOTOV,
		GRENADES,
		BLOW
	}

	// Use this for initialization
	void Start () {
	
	}


	void OnTriggerEnter(Collider c)
	{
		if (c.GetComponent<CharParameters_Kostil>()) {
			if (typeItem == TYPE_ITEM.BLOW) {
				goBomb.SetActive(true);
				// BLOW hides the mesh, shows the bomb, and after deleay seconds WaitBlow runs; the
				// BLOW path never uses next_obj.
				Invoke("WaitBlow", deleay);
				GetComponent<MeshRenderer>().enabled = false;
				return;
			}
			if (typeItem == TYPE_ITEM.GRENADES) {
				// The stock is replaced by itemCount, not added to.
				CharParameters_Kostil.inst.InventarGrenades = itemCount;
            } else if (typeItem == TYPE_ITEM.MOLOTOV) {
                CharParameters_Kostil.inst.InventarMolotov = itemCount;
            }
            if (next_obj) {
                gameObject.SetActive(false);
                next_obj.SetActive(true);
            } else {
                // Needs a BaseQuest on this object or one of its ancestors.
                GetComponentInParent<BaseQuest>().Completed(true);
            }
		}
	}

	void WaitBlow()
	{
		goBlow.SetActive(true);
		goBomb.SetActive(false);
		goBlowObject.SetActive(false);
		// Completion follows 3 seconds after the explosion is shown.
		Invoke("Complete", 3);
	}

	void Complete()
	{
		GetComponentInParent<BaseQuest>().Completed(true);
	}
}
