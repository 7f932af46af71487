using UnityEngine;

public class AdManager
{
	public static void ShowRewardedVideo() {
		UnityAd ua = new UnityAd ();
		if (!ua.ShowRewardedVideoIfAvailable ()) {
			string lang=GameObject.Find ("GUI").GetComponent<tk2dTextMesh>().text;
			if (lang == "RU") {
				GUIErrorMessage.ShowMessage ("ПРОВЕРЬТЕ ВАШЕ ИНТЕРНЕТ-СОЕДИНЕНИЕ", "ОШИБКА", string.Empty);
			}
			if (lang == "EN") {
				GUIErrorMessage.ShowMessage ("CHECK YOUR INTERNET CONNECTION", "ERROR", string.Empty);
			}
		}
	}
}
