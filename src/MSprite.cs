using UnityEngine;

public class MSprite : MonoBehaviour
{
	public float alpha = 1;
}
