/*
 * Schedules an Android local notification with a fixed id of 1, shown the given number of seconds
 * from now, in exact timing mode.
 */
using AndroidNative;
using UnityEngine;

public class NotificationManager
{
	public static void SendNotification(string title, string label, int secondsFromNow)
	{
		LocalNotification.SendNotification(1, secondsFromNow, title, label, new Color32(255, 68, 68, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Exact);
	}
}
