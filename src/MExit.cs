/*
 * Sets up an exit confirmation panel where confirming flags an exit and shows an interstitial ad,
 * and cancelling hides the panel.
 */
using UnityEngine;

public class MExit : MonoBehaviour 
{
	public MButton accessBtn;
	public MButton cancelBtn;
	public MLabel text;
	public GameObject back;

	void Start ()
	{

		text.text = "Are you sure?";

		accessBtn.onClick = (a) =>
		{
			AdsManager.Instance.exitAds = true;
			AdsManager.Instance.ShowInterstitial();
		};

		cancelBtn.onClick = (a) =>
		{	
			 // Start does not run again when the panel is re-enabled, so these handlers and
			 // settings stay as set.
			 gameObject.SetActive(false);
		};

		back.GetComponent<MSprite>().alpha = 0.5f;
	}

	void Update () 
	{
		
	}
}
