using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager Instance;

	// The banner's height in canvas units.
	public float bannerHeight;

	// Canvas units per screen pixel: the UI is laid out for a 720 px tall screen.
	public float ScreenSizeDelta {
		get {
			return 720f / Screen.height;
		}
	}

	void Awake() {
		Instance = this;
	}
}
