using UnityEngine;

/// <summary>
/// On the first run, shows its hint (its first child) until the first touch.
/// </summary>
public class AnimationTutorial : MonoBehaviour
{
	private bool showing;

	public void Play()
	{
		transform.GetChild(0).gameObject.SetActive(true);
		showing = true;
	}

	void Update()
	{
		if (showing && Input.GetMouseButton(0))
		{
			transform.GetChild(0).gameObject.SetActive(false);
			showing = false;
		}
	}
}
