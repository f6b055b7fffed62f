using UnityEngine;

/// <summary>
/// Player totals kept in PlayerPrefs: "gold", "xp" and a count per achievement id.
/// </summary>
public static class AchievementsManager
{
	public static void AddGold(int count) {
		AddProgress("gold", count);
	}

	public static void AddXP(int count) {
		AddProgress("xp", count);
	}

	public static void AddProgress(string id, int count) {
		PlayerPrefs.SetInt(id, PlayerPrefs.GetInt(id) + count);
	}
}
