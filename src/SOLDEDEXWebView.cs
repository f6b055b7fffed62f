using UnityEngine;
using UnityEngine.SceneManagement;

public class SOLDEDEXWebView : MonoBehaviour {

	public WebViewObject wvo;

	private static System.Action<string> jy;

	void Start () {

		int mx = (int) (Screen.width * 0.01f);		// leave a small border
		// Scales with height: 70 px per 720 px, so a 1440 px tall screen gets 140.
		int my = Screen.height * 70 / 720; 	// add some vertical space
		wvo.Init (
			// This is where javascript can post messages to the app:
			cb: (string msg) => {
				Debug.Log (string.Format ("CallFromJS[{0}]", msg));
				return;
			});

		// Set margins that leave enough space for the banner ad and a little space at the top
		wvo.SetMargins (mx, my, mx, mx + (int)(UIManager.Instance.bannerHeight / UIManager.Instance.ScreenSizeDelta));
		wvo.SetVisibility (true);



		// Loads the page only after Init, margins and visibility are set.
		reload ();
	}

	void Update () {
	}

	public void reload()
	{

		wvo.LoadURL ("http://lottery-service.example/lottery?app_key=" + Application.bundleIdentifier + "&self_url=" + GetAppUrl ());
	}

	private string GetAppUrl()
	{
		return AppInfo.Instance.AppUrl;
	}

	public void BackButton_OnClick()
	{
		SceneManager.LoadScene ("Menu");
	}
}
