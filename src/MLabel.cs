using UnityEngine;

public class MLabel : MonoBehaviour
{
	public string text;
}
