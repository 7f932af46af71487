// Stand-in for the GameAnalytics plug-in: records and prints each event.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();
		static void Record(string line) { events.Add(line); Engine.Print("gameanalytics: " + line); }
		/// <summary>
		/// Unlike GameAnalytics, no check here rejects a malformed event ID.
		/// </summary>
		public static void NewDesignEvent(string eventName) => Record("design " + eventName);
		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType) =>
			Record("business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
	}
}
