/*
 * Asks a new UnityAd to show a rewarded video. If it reports that none was shown, it shows a
 * connection error in the language read from the "GUI" object's text mesh.
 */
using UnityEngine;

public class AdManager
{
	public static void ShowRewardedVideo() {
		UnityAd ua = new UnityAd ();
		if (!ua.ShowRewardedVideoIfAvailable ()) {
			string lang=GameObject.Find ("GUI").GetComponent<tk2dTextMesh>().text;
			if (lang == "RU") {
				GUIErrorMessage.ShowMessage (GUIErrorMessage.RU_CHECK_CONNECTION_TEXT, GUIErrorMessage.RU_ERROR_HEAD, string.Empty);
			}
			// Any language text other than "RU" or "EN" shows no message at all.
			if (lang == "EN") {
				GUIErrorMessage.ShowMessage (GUIErrorMessage.EN_CHECK_CONNECTION_TEXT, GUIErrorMessage.EN_ERROR_HEAD, string.Empty);
			}
		}
	}
}
