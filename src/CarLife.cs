using UnityEngine;

public class CarLife : MonoBehaviour
{
	public float CurrentHealth = 100;
}
