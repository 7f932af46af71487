/*
 * Drives the screens that follow a death: game over with share, leaderboard, restart and exit, the
 * rate-us popup, the shell-paid prize machine and the daily wheel of fortune. Each test seeds
 * balances or prefs, enters play with ToGame and dies through Die. It then clicks named buttons
 * and checks the printed lines, store balances and PlayerPrefs. The daily tests rely on the
 * harness pointing http_proxy at a dead loopback port, so the time request fails until
 * TimeServerUp swaps in the local time server.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AfterGameTests : Harness
{
	/// <summary>
	/// Starts the run with a tap, then puts the character 5.8 units above the camera's centre,
	/// where the claw takes it, and allows up to 60 frames for the game-over screen.
	/// </summary>
	void Die()
	{
		Do("press 360 200", "release");
		Player.transform.position = new Vector3(0, Camera.main.transform.position.y + 5.8f, 0);
		Assert.True(Until(() => GameObject.Find("UIGameOver") != null, 60));
	}

	[Fact]
	public void GameOverRestartsSharesShowsTheLeaderboardAndExits()
	{
		ToGame();
		Die();
		Do("click Share", "click Leaders");
		// Nothing was dug, so both the depth and the best in the shared text are 0.
		Assert.Contains("share: I dug 0 deep, my best is 0!", Printed);
		Assert.Contains("social: leaderboard", Printed);
		Do("click Restart", "frames 3");
		Assert.NotNull(GameObject.Find("UIInGame"));
		Assert.False(MainController.isDead);
		Die();
		Do("click Exit", "frames 2");
		Assert.Equal("Menu", Engine.sceneName);
	}

	[Fact]
	public void RateUsOpensOnceAfterEnoughWonCharacters()
	{
		// With three characters already counted as won, the first death brings up the rate-us
		// popup; once it is closed, a second death does not show it again.
		PlayerPrefs.SetInt("numberOfChars", 3);
		ToGame();
		Die();
		Assert.NotNull(GameObject.Find("UICamera/RateUs"));
		Do("click CloseRate", "click Restart", "frames 3");
		Die();
		Assert.Null(GameObject.Find("UICamera/RateUs"));
	}

	[Fact]
	public void ThePrizeMachineTakes100ShellsAndGivesAnOpenCharacterToPlay()
	{
		// 230 shells pays for one turn of the 100-shell machine and leaves 130.
		SoomlaHelper.UpdateMoney(230, false);
		ToGame();
		Die();
		Do("click Restart", "frames 2");
		Assert.NotNull(GameObject.Find("UIPrize"));
		Do("click Turn", "click RedBall");
		Assert.Equal(130, Balance("currency_shell"));
		Assert.Contains("sound: lever", Printed);
		var lines = Find<PrizeController>()._lines;
		Assert.True(Until(() => Find<PrizeController>().buttonPlay.GetComponent<tk2dUIItem>().enabled));
		// Mathf.Repeat folds each reel's position into one lap of its symbols, so a single
		// distinct value means every reel stopped on the same symbol.
		Assert.Single(lines.Select(l => Mathf.Repeat(l.current, l.Quanity)).Distinct());
		var stock = Find<CharacterStockController>();
		int won = Find<PrizeController>().ownedChar;
		Assert.Equal(Character.LockType.Open, stock.chars[won].lockType);
		Assert.Equal(1, Balance(stock.chars[won].id));
		Assert.Equal(won, Balance("current_char_Id"));
		// numberOfChars counts won characters and starts at none in the fresh data folder, so one
		// win makes it 1.
		Assert.Equal(1, PlayerPrefs.GetInt("numberOfChars"));
		var prize = Find<PrizeController>();
		// screenshotCanvas is private, so it is read through reflection.
		var canvas = (GameObject)typeof(PrizeController).GetField("screenshotCanvas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(prize);
		// The shared picture's canvas sits 16 px inside the 512 px crop centred on the character.
		Assert.Equal(prize.icon.position.y - 2.4f, canvas.transform.position.y, 2);
		Do("click SharePrize");
		Assert.Contains("share: I won ", Printed);
		Do("click PlayPrize", "frames 5");
		Assert.StartsWith(stock.chars[won].name, Player.GetComponentInChildren<PlayerBody>().name);
	}

	[Fact]
	public void WithoutEnoughShellsTheMachineOnlyPlaysTheErrorSound()
	{
		SoomlaHelper.UpdateMoney(100, false);
		ToGame();
		Die();
		Do("click Restart", "frames 2");
		// The shell is taken only after the prize screen is up, which leaves 99, one short of the
		// 100 a turn takes.
		Soomla.Store.StoreInventory.TakeItem("currency_shell", 1);
		Do("click Turn", "frames 2");
		Assert.Contains("sound: error", Printed);
		Assert.DoesNotContain("sound: lever", Printed);
		Assert.Equal(99, Balance("currency_shell"));
	}

	[Fact]
	public void WithNoOpenCharacterTheChestAndTheWheelGiveNone()
	{
		SoomlaHelper.UpdateMoney(100, false);
		ToGame();
		var stock = Find<CharacterStockController>();
		// Locking every character leaves nothing that the chest or the wheel can give.
		for (int i = 0; i < stock.chars.Length; i++)
			stock.chars[i].lockType = Character.LockType.Locked;
		Die();
		Do("click Restart", "frames 2", "click Turn");
		Assert.True(Until(() => Find<PrizeController>().buttonPlay.GetComponent<tk2dUIItem>().enabled));
		Assert.Equal(0, PlayerPrefs.GetInt("numberOfChars"));
		var wheel = Find<DailyRewardController>().wheelOfFortune;
		wheel.SetActive(true);
		// The wheel is marked used even though it hands out no character, so numberOfChars stays
		// 0.
		wheel.GetComponent<GAMEWheelOfFortunePrizeShower>().ShowPrizeChar();
		Assert.True(GUIWheelOfFortune.isUsed);
		Assert.Equal(0, PlayerPrefs.GetInt("numberOfChars"));
	}

	[Fact]
	public void TheDailyWheelGivesItsFixedFirstSpinThenTheReminderIsRemembered()
	{
		TimeServerUp();
		ToGame();
		var daily = Find<DailyRewardController>();
		// Allows up to 3000 frames for the local time server's reply to set the connection to Ok.
		Assert.True(Until(() => daily.connectType == DailyRewardController.ConnectType.Ok, 3000));
		Assert.True(daily.timeToBonus);
		Die();
		Do("click Restart", "frames 2");
		Assert.NotNull(GameObject.Find("UIWheel"));
		// After the restart the first claim is already recorded: the counter is at 2 and the next
		// claim is due 10 after the server time.
		Assert.Equal(2, Balance("count_daily_Id"));
		Assert.Equal((int)daily.currentTime + 10, Balance("daily_Id"));
		Do("click Spin");
		Assert.True(Until(() => GUIWheelOfFortune.isUsed, 1200));
		Assert.Equal(100, Balance("currency_shell"));
		Do("frames 1", "click PlayAgain", "frames 2", "click Ok", "frames 3");
		// Accepting the reminder schedules notification 1 for 599 seconds ahead and stores the
		// choice as 1.
		Assert.Contains("notification 1 in 599 s", Printed);
		Assert.Equal(1, PlayerPrefs.GetInt("userWantToReceive"));
		Assert.NotNull(GameObject.Find("UIPrize"));
	}

	[Fact]
	public void LaterClaimsAreDueInFourHoursAndNoBonusIsDueUntilTheTimeServerAnswers()
	{
		// A counter of 2 marks the first claim as taken, so this run exercises the later-claim
		// schedule.
		SoomlaHelper.SetBalance(2, "count_daily_Id");
		ToGame();
		var daily = Find<DailyRewardController>();
		// Without TimeServerUp the proxy points at port 1 on loopback and the time request fails;
		// no bonus may become due and no exception may be printed.
		Do("frames 60");
		Assert.False(daily.timeToBonus);
		Assert.NotEqual(DailyRewardController.ConnectType.Ok, daily.connectType);
		Assert.DoesNotContain("exception", Printed);
		TimeServerUp();
		Assert.True(Until(() => daily.connectType == DailyRewardController.ConnectType.Ok, 3000));
		daily.currentTime = 1000;
		// From a server time of 1000, the next claim is due at 1240, which is 240 later.
		daily.TimeToBonus();
		Assert.Equal(3, Balance("count_daily_Id"));
		Assert.Equal(1240, Balance("daily_Id"));
		var wheel = daily.wheelOfFortune.GetComponent<GUIWheelOfFortune>();
		Do("click Spin");
		float turned = 0;
		// Each frame's change in angle is wrapped into 0 to 360, so crossing from 359 to 1 adds 2
		// rather than -358; the sum is the forward turning over 450 frames.
		for (int i = 0; i < 450; i++)
		{
			float z = wheel.tWheel.eulerAngles.z;
			Do("frames 1");
			turned += Mathf.Repeat(wheel.tWheel.eulerAngles.z - z, 360);
		}
		Assert.True(turned > 360);
		wheel.RestartGame();
		Assert.NotNull(GameObject.Find("UINotification"));
		// Cancelling the reminder schedules nothing and stores 0.
		Do("click Cancel", "frames 2");
		Assert.DoesNotContain("notification 1", Printed);
		Assert.Equal(0, PlayerPrefs.GetInt("userWantToReceive"));
		Assert.NotNull(GameObject.Find("UIInGame"));
	}

	[Fact]
	public void TheWheelSectorFollowsItsAngle()
	{
		ToGame();
		var wheel = Find<DailyRewardController>().wheelOfFortune.GetComponent<GUIWheelOfFortune>();
		wheel.gameObject.SetActive(true);
		// isSpinning is forced on so that the wheel updates its sector from the angle set by hand.
		GUIWheelOfFortune.isSpinning = true;
		// Sectors count down as the angle rises: 40 degrees gives 5 and 100 gives 4, while both 0
		// and 350 give 0.
		foreach (var (angle, sector) in new[] { (0f, 0), (40f, 5), (100f, 4), (350f, 0) })
		{
			wheel.tWheel.eulerAngles = new Vector3(0, 0, angle);
			Do("frames 1");
			Assert.Equal(sector, wheel.sector);
		}
	}
}
