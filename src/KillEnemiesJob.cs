using UnityEngine;

public class KillEnemiesJob : MonoBehaviour
{
	// Enemies under this job's object that are still alive.
	public int CountEnemes {
		get {
			int count = 0;
			foreach (CharLife enemy in GetComponentsInChildren<CharLife>()) {
				if (enemy.CurrentHealth > 0)
					count++;
			}
			return count;
		}
	}
}
