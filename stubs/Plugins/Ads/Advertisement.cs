// Stand-in for the ads service (UnityEngine.Advertisements): an ad is ready unless GAME_ADS=none (no ad, as offline) or a test says not, and plays to its end.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = Environment.GetEnvironmentVariable("GAME_ADS") != "none";
		public static bool IsReady(string placementId) => ready;
		public static void Show(string zoneId, ShowOptions options)
		{
			Engine.Print("ad: " + zoneId + " shown to its end");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
