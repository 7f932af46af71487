/*
 * Turns game events into analytics calls. Each named helper passes its identifier to Design under
 * a fixed event key, and Design sends it to both GameAnalytics and Flurry. BuyCharacter also
 * records a business event. Warning and Info only write to the Unity log.
 */
using UnityEngine;
using Analytics;
using System.Collections.Generic;

public class AnalyticsManager
{
	public const string ANALYTICS_BUY_CHARACTER = "BuyCharacter";
	public const string ANALYTICS_FREE_CHARACTER = "FreeCharacter";
	public const string ANALYTICS_SELECT_CHARACTER = "SelectCharacter";
	public const string ANALYTICS_WHEEL_OF_FORTUNE_PRIZE = "WheelOfFortunePrize";
	public const string ANALYTICS_DIE_FROM = "DieFrom";
	public const string ANALYTICS_SHARE_CHARACTER = "ShareCharacter";
	public const string ANALYTICS_SHARE_DEATH = "ShareDeath";
	public const string ANALYTICS_INVITE_FRIEND = "InviteFriend";
	public const string ANALYTICS_VIEW_AD = "ViewAdvertisiment";
	public const string ANALYTICS_RATE_US = "RateUs";
	public const string ANALYTICS_BSOD = "BSOD";

	public static void BuyCharacter(string identifier)
	{
		// The amount is the fixed value 99 whatever character is bought, and the identifier
		// becomes the item id.
		GameAnalyticsSDK.GameAnalytics.NewBusinessEvent("USD", 99, "Character", identifier, "Shop");
		Design(ANALYTICS_BUY_CHARACTER, identifier);
	}

	public static void FreeCharacter(string identifier)
	{
		Design(ANALYTICS_FREE_CHARACTER, identifier);
	}

	public static void SelectCharacter(string identifier)
	{
		Design(ANALYTICS_SELECT_CHARACTER, identifier);
	}

	public static void WheelOfFortunePrize(string identifier)
	{
		Design(ANALYTICS_WHEEL_OF_FORTUNE_PRIZE, identifier);
	}

	public static void DieFrom(string identifier)
	{
		Design(ANALYTICS_DIE_FROM, identifier);
	}

	public static void ShareCharacter(string identifier)
	{
		Design(ANALYTICS_SHARE_CHARACTER, identifier);
	}

	public static void ShareDeath()
	{
		// Passes an empty value, so Design sends the bare key with no parameter.
		Design(ANALYTICS_SHARE_DEATH, string.Empty);
	}

	public static void InviteFriend(string identifier) 
	{
		Design(ANALYTICS_INVITE_FRIEND, identifier);
	}

	public static void RateUs(string identifier) 
	{
		Design(ANALYTICS_RATE_US, identifier);
	}

	public static void ViewAd(string identifier) 
	{
		Design(ANALYTICS_VIEW_AD, identifier);
	}

	public static void BSOD(string identifier) 
	{
		Design(ANALYTICS_BSOD, identifier);
	}

	#region Base events

	/// <summary>
	/// With a non-empty value, GameAnalytics gets one event id "key:value" (for example "DieFrom:"
	/// followed by the identifier). Flurry gets the key plus a single "Value" parameter. With an
	/// empty value, both services get only the key.
	/// </summary>
	public static void Design(string key, string value = "")
	{
		Debug.Log ("Analytics Design Event: " + key);
		// A null value is not equal to string.Empty, so it also takes this branch.
		if(value != string.Empty)
		{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent(key + ":" + value);
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("Value", value);
			MonoSingleton<Flurry>.Instance.LogEvent(key, parameters);
		}else{
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent(key);
			MonoSingleton<Flurry>.Instance.LogEvent(key);
		}
	}

	/// <summary>
	/// Only logs the key to the Unity console as a warning. The value is not logged, and no
	/// analytics service is called.
	/// </summary>
	public static void Warning(string key, string value = "")
	{
		Debug.LogWarning("Analytics Warning Event: " + key);
	}
	
	/// <summary>
	/// Same as Warning but at normal log level.
	/// </summary>
	public static void Info(string key, string value = "")
	{
		Debug.Log("Analytics Info Event: " + key);
	}

	#endregion Base events
}
