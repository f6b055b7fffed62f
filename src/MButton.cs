using UnityEngine;

public class MButton : MonoBehaviour
{
	public System.Action<MButton> onClick;

	// A click on the button delivers this message.
	void OnClick() {
		if (onClick != null)
			onClick(this);
	}
}
