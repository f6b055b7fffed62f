using UnityEngine;

public class AppInfo : MonoBehaviour
{
	public static AppInfo Instance;

	// The game's own store address.
	public string AppUrl;

	void Awake() {
		Instance = this;
	}
}
