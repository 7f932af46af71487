/*
 * On Awake, starts a session through the Flurry singleton with full logging, using the serialized
 * iOS and Android keys. It then tags the user with the device's unique identifier.
 */
using Analytics;
using UnityEngine;

public class FlurryAnalytics : MonoBehaviour
{
#pragma warning disable
	[Header ("Flurry Settings")]
	[SerializeField] private string _androidApiKey = "YOUR_FLURRY_ANDROID_API_KEY";
	[SerializeField] private string _iosApiKey = string.Empty;
#pragma warning restore
	
	private void Awake()
	{
		IAnalytics analytics = MonoSingleton<Flurry>.Instance;
		analytics.SetLogLevel (LogLevel.All);
		analytics.StartSession(_iosApiKey, _androidApiKey);
		analytics.LogUserID(SystemInfo.deviceUniqueIdentifier);
	}
}
