using UnityEngine;

public class CharLife : MonoBehaviour
{
	public float CurrentHealth = 100;
}
