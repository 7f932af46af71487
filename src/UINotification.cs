/*
 * Before the player restarts or returns to the menu, shows a countdown to the next daily bonus and
 * offers a local notification for when it ends. If the player agreed earlier, the window is
 * skipped and the notification is sent at once. Ok remembers that choice. Both Ok and Cancel then
 * continue to the destination set by Restart or Menu.
 */
using UnityEngine;
using I2.Loc;

public class UINotification : MonoBehaviour
{
	#region FIELDS
	private float time;
	private string goTo = string.Empty;
	[SerializeField] private GameObject windowPrize;
	[SerializeField] private tk2dTextMesh timer;
	#endregion FIELDS

	#region METHODS
	public void Restart ()
	{
		goTo = "restart";
		Open ();
	}
	
	public void Menu ()
	{
		goTo = "menu";
		Open ();
	}
	
	private void Open ()
	{
		Vector2 bonus = GameObject.FindObjectOfType<DailyRewardController>().nextBonus;
		// nextBonus holds hours in x and minutes in y; (2, 30) gives 9000 seconds.
		time = bonus.x * 3600 + bonus.y * 60;
		if (PlayerPrefs.GetInt ("userWantToReceive", 0) == 1) {
			SendNotification ();
			Close ();
		} else {
			gameObject.SetActive (true);
		}
	}

	void Update ()
	{
		time -= Time.deltaTime;
		// Shows hours:minutes:seconds with two digits each; 9000 seconds displays as 02:30:00.
		timer.text = ZeroLead ((int)(time / (3600))) + ":" + ZeroLead ((int)((time % 3600)) / (60)) + ":" + ZeroLead ((int)(time % 60));
	}

	private string ZeroLead (int value)
	{
		return (value > 9) ? value.ToString () : "0" + value.ToString ();
	}

	private void Close ()
	{
		if (goTo == "menu") {
			Application.LoadLevel ("Menu");
		} else if (SoomlaHelper.UpdateMoney(0, false) > 99) {
			gameObject.SetActive (false);
			windowPrize.SetActive (true);
		}else{
			Restartable.Invoke ();
		}
	}
	#endregion METHODS
	public void SendNotification ()
	{
		NotificationManager.SendNotification (ScriptLocalization.Get ("NotificationTitle"), ScriptLocalization.Get ("NotificationLabel"), (int)time);
	}
	#region EVENTS
	public void Ok ()
	{
		PlayerPrefs.SetInt ("userWantToReceive", 1);
		PlayerPrefs.Save ();
		SendNotification ();
		Close ();
	}
	
	public void Cancel ()
	{
		Close ();
	}
	#endregion EVENTS
}
