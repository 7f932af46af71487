using UnityEngine;

/// <summary>
/// A button's state. A tap broadcasts "click" through Messenger.
/// </summary>
public class ButtonColorControler : MonoBehaviour
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	void Awake()
	{
		GetComponent<tk2dUIItem>().OnClick += Click;
	}

	void Click()
	{
		Messenger.Broadcast("click", false);
	}

	/// <summary>
	/// Enabled: the item takes taps and the sprites are untinted. Disabled: neither.
	/// </summary>
	public void SetMe(bool isEnabled)
	{
		GetComponent<tk2dUIItem>().enabled = isEnabled;
		foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
		{
			sprite.color = isEnabled ? Color.white : disabledColor;
		}
	}

	public void LetMeShow()
	{
		gameObject.SetActive(true);
	}

	public void LetMeHide()
	{
		gameObject.SetActive(false);
	}
}
