// Stand-in for the Flurry analytics plug-in: records and prints each event.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iosApiKey, string androidApiKey);
		void LogUserID(string userId);
		EventRecordStatus LogEvent(string eventName);
		EventRecordStatus LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		public static readonly List<string> events = new List<string>();
		bool session;
		void Record(string line) { events.Add(line); Engine.Print("flurry: " + line); }
		/// <summary>
		/// An empty body here ignores the level, where the Flurry plug-in sets how much its SDK
		/// logs.
		/// </summary>
		public void SetLogLevel(LogLevel level) { }
		public void StartSession(string iosApiKey, string androidApiKey) { session = true; Record("session started"); }
		public void LogUserID(string userId) => Record("user " + userId);
		public EventRecordStatus LogEvent(string eventName) => LogEvent(eventName, new Dictionary<string, string>());
		public EventRecordStatus LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			Record("event " + eventName + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));
			return session ? EventRecordStatus.Recorded : EventRecordStatus.LoggingDelayed;
		}
	}
}
