// A plain stand-in of the web view plug-in (a native browser view over the game): it keeps and
// logs what it is given; no page is fetched or shown.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public System.Action<string> callback;
	public int left, top, right, bottom;
	public bool visible;
	public string url;

	public void Init(System.Action<string> cb) { callback = cb; }

	public void SetMargins(int left, int top, int right, int bottom)
	{
		this.left = left; this.top = top; this.right = right; this.bottom = bottom;
		Debug.Log(string.Format("WebView margins {0} {1} {2} {3}", left, top, right, bottom));
	}

	public void SetVisibility(bool v) { visible = v; }

	public void LoadURL(string url)
	{
		this.url = url;
		Debug.Log("WebView loads " + url);
	}
}
