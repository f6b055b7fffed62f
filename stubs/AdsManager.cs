// A plain stand-in of the ad service: no ad can show here, so an interstitial closes at once, and
// on close exitAds quits the game.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();
	public bool exitAds;

	public void ShowInterstitial()
	{
		Debug.Log("Interstitial closed: no ad service here");
		if (exitAds)
			Application.Quit();
	}
}
