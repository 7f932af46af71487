using UnityEngine;

/// <summary>
/// A tap broadcasts message through every object of this button's UI.
/// </summary>
public class GUISimpleBroadcastMessage : MonoBehaviour
{
	public string message;

	void Awake()
	{
		GetComponent<tk2dUIItem>().OnClick += Click;
	}

	void Click()
	{
		transform.root.gameObject.BroadcastMessage(message, null, SendMessageOptions.DontRequireReceiver);
	}
}
