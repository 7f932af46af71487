using UnityEngine;

/// <summary>
/// Opens the rate-us window once, when the number of won characters reaches threshold.
/// </summary>
public class GUIRateUsLoader : MonoBehaviour
{
	[SerializeField]
	private int threshold = 3;
	[SerializeField]
	private GameObject window;

	public void CheckMe(int numberOfChars)
	{
		if (numberOfChars >= threshold && PlayerPrefs.GetInt("rateUsShown") == 0)
		{
			PlayerPrefs.SetInt("rateUsShown", 1);
			PlayerPrefs.Save();
			window.SetActive(true);
		}
	}
}
