/*
 * Checks sound and analytics in the game scene: impact volumes that depend on speed and on the
 * saved effects volume, music paused by a death and resumed on Restart, and each AnalyticsManager
 * call logged by both GameAnalytics and Flurry.
 */
using System.Linq;
using Analytics;
using UnityEngine;
using Xunit;

public class SoundTests : Harness
{
	[Fact]
	public void ImpactsSoundByTheirSpeedAndEffectsPlayAtTheSfxVolume()
	{
		PlayerPrefs.SetFloat("VolumeSFX", 0.5f);
		// Start is sent again so the controller reads the volume just saved.
		Find<GAMESfxController>().SendMessage("Start");
		ToGame();
		Assert.Contains("sound: click volume 0.5", Printed);
		Do("press 360 200", "release");
		var wall = GameObject.Find("Left").transform.position;
		// Each pass puts the player just inside the left wall moving toward it, lets one frame run
		// for the hit, then moves it back to the middle.
		foreach (var speed in new[] { 10f, 5f })
		{
			Player.transform.position = new Vector3(wall.x + 0.9f, Player.transform.position.y, 0);
			Player.GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, 0);
			Do("frames 1");
			Player.transform.position = new Vector3(0, Player.transform.position.y, 0);
			Do("frames 1");
		}
		// After Reverse the first entry is the later, slower impact: speed 5 gives 0.13, and speed
		// 10 gives the full 0.5.
		var impacts = AudioSource.played.Where(l => l.StartsWith("sound: impact")).Reverse().Take(2).ToList();
		Assert.EndsWith("volume 0.13", impacts[0]);
		Assert.EndsWith("volume 0.5", impacts[1]);
	}

	[Fact]
	public void TheMusicPausedByADeathPlaysAgainOnRestart()
	{
		ToGame();
		Do("press 360 200", "release");
		// Placing the player 5.8 above the camera and waiting 40 frames ends the run, which pauses
		// the music.
		Player.transform.position = new Vector3(0, Camera.main.transform.position.y + 5.8f, 0);
		Do("frames 40");
		var music = GameObject.Find("Music").GetComponent<AudioSource>();
		Assert.False(music.isPlaying);
		Do("click Restart", "frames 3");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void EveryAnalyticsEventReachesBothServices()
	{
		AnalyticsManager.BuyCharacter("bear");
		AnalyticsManager.FreeCharacter("cat");
		AnalyticsManager.SelectCharacter("owl");
		AnalyticsManager.WheelOfFortunePrize("Money50");
		AnalyticsManager.DieFrom("ghost");
		AnalyticsManager.ShareCharacter("elf");
		AnalyticsManager.ShareDeath();
		AnalyticsManager.InviteFriend("facebook");
		AnalyticsManager.RateUs("5");
		AnalyticsManager.ViewAd("ADS");
		AnalyticsManager.BSOD("Death");
		// Each key is a name or name:value, and the Flurry line adds Value= only when there is a
		// value, so RateUs:5 becomes event RateUs Value=5 and ShareDeath stays bare.
		var keys = new[] { "BuyCharacter:bear", "FreeCharacter:cat", "SelectCharacter:owl", "WheelOfFortunePrize:Money50", "DieFrom:ghost",
			"ShareCharacter:elf", "ShareDeath", "InviteFriend:facebook", "RateUs:5", "ViewAdvertisiment:ADS", "BSOD:Death" };
		foreach (var key in keys)
		{
			Assert.Contains("design " + key, GameAnalyticsSDK.GameAnalytics.events);
			var parts = key.Split(':');
			Assert.Contains("event " + parts[0] + (parts.Length > 1 ? " Value=" + parts[1] : ""), Flurry.events);
		}
		// BuyCharacter also logs a 99 USD business event.
		Assert.Contains("business USD 99 Character bear Shop", GameAnalyticsSDK.GameAnalytics.events);
	}
}
