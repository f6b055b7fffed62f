using UnityEngine;

public class CharParameters_Kostil : MonoBehaviour
{
	public static CharParameters_Kostil inst;

	public int InventarGrenades = 0;
	public int InventarMolotov = 0;

	void Awake() {
		inst = this;
	}
}
