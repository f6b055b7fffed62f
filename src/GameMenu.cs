using UnityEngine;

public class GameMenu : MonoBehaviour
{
	public static GameMenu Instance;

	// Ending comics of completed quests are shown here.
	public GameObject userPanel;

	void Awake() {
		Instance = this;
	}
}
