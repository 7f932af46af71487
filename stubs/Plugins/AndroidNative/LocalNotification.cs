// Stand-in for the Android native notifications plug-in: records and prints each scheduled notification.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidNative
{
	public static class LocalNotification
	{
		public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }
		public static readonly List<string> scheduled = new List<string>();
		/// <summary>
		/// This stub ignores colour, sound, vibration, lights, icon and execute mode, which the
		/// real plug-in applies to the notification.
		/// </summary>
		public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
		{
			string line = "notification " + id + " in " + delay + " s: " + title + " / " + message;
			scheduled.Add(line);
			Engine.Print(line);
		}
	}
}
