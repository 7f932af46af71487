// Stand-in for the Google Play Games plug-in (a sign-in service): activation only; Social does the local sign-in.
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform();
		/// <summary>
		/// Unlike Google Play Games, this neither sets Social.Active nor makes an instance, so it
		/// returns null unless InitializeInstance ran first.
		/// </summary>
		public static PlayGamesPlatform Activate()
		{
			Engine.Print("play games: activated");
			return Instance;
		}
	}

	public class PlayGamesLocalUser
	{
		public class PlayerStats { }
	}

	public class TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public enum CommonStatusCodes { Success }
	public enum ResponseStatus { Success }
}

namespace GooglePlayGames.BasicApi.Events { public interface IEvent { } }
namespace GooglePlayGames.BasicApi.Multiplayer { public class TurnBasedMatch { } public class Invitation { } }
namespace GooglePlayGames.BasicApi.Nearby { public struct EndpointDetails { } }
namespace GooglePlayGames.Native.PInvoke { public class PlatformConfiguration { } }
namespace Com.Google.Android.Gms.Common.Api { public class Status { } public class PendingResult<R> { } public class GoogleApiClient { } }
namespace Com.Google.Android.Gms.Games.Stats { public class Stats_LoadPlayerStatsResultObject { } public class PlayerStats { } }
