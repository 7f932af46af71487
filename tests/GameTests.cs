/*
 * Plays the dig run itself: starting on a tap, scoring by depth, digging through earth, the
 * obstacle generator and each obstacle, coins, water, deaths, the best-score marker, the tutorial
 * and pause. Tests enter play with ToGame and drive touches as screen-pixel commands. They place
 * obstacles with Spawn, which runs the generator's own creation for that type and then moves the
 * result. Checks read scene objects, static game flags, store balances and the printed sound and
 * social lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Harness
{
	/// <summary>
	/// One stroke presses at the screen's horizontal centre, drags up 120 pixels in three steps,
	/// holds for 3 frames, releases, and lets 15 frames pass.
	/// </summary>
	void Dig(int strokes)
	{
		for (int i = 0; i < strokes; i++)
			Do("press 360 600", "move 360 560", "move 360 520", "move 360 480", "frames 3", "release", "frames 15");
	}

	[Fact]
	public void RunStartsOnTapWithTheChosenCharacterAndTheCameraFollowsDown()
	{
		// current_char_Id selects the character by its index in the stock.
		SoomlaHelper.SetBalance(3, "current_char_Id");
		ToGame();
		var chosen = Find<CharacterStockController>().chars[3].name;
		Assert.StartsWith(chosen, Player.GetComponentInChildren<PlayerBody>().name);
		// Digging stays off until the first stroke starts the run.
		Assert.False(Find<TouchDigging>().canDig);
		Dig(6);
		Assert.True(Find<TouchDigging>().canDig);
		Assert.True(PlayerController.Points > 3);
		Assert.Equal("SCORE: " + PlayerController.Points, Find<UIInGameController>().scoreText.text);
		// The camera has followed the character below y = -2.
		Assert.True(Camera.main.transform.position.y < -2);
	}

	[Fact]
	public void PointsCountDepthAndNeverDecrease()
	{
		// The arguments are the points so far and a height. 12.75 down counts 12 whole units, an
		// earlier 20 is kept over the smaller 12, and a height of 3 gives nothing.
		Assert.Equal(12, PlayerController.DistanceToPoints(0, -12.75f));
		Assert.Equal(20, PlayerController.DistanceToPoints(20, -12.75f));
		Assert.Equal(0, PlayerController.DistanceToPoints(0, 3f));
	}

	[Fact]
	public void DiggingClearsEarthUnderTheTouchAndHolesAreCarved()
	{
		ToGame();
		var below = new Vector2(0, -3);
		// grounds[0] tells whether there is earth at a point; 3 units below the start is solid
		// before any digging.
		Assert.True(Physics2D.grounds[0](below));
		Dig(3);
		// After three strokes there is no earth 0.6 units below the character.
		Assert.False(Physics2D.grounds[0](Player.transform.position + Vector3.down * 0.6f));
		// A hole obstacle starts in solid earth; within two frames it clears its spot and
		// deactivates.
		var hole = Spawn<HoleObstacle>(new Vector3(2, -20, 0));
		Assert.True(Physics2D.grounds[0](new Vector2(2, -20)));
		Do("frames 2");
		Assert.False(Physics2D.grounds[0](new Vector2(2, -20)));
		Assert.False(hole.gameObject.activeSelf);
	}

	[Fact]
	public void GeneratorWaitsForEachDelayAndThrowsWhenNothingCanSpawn()
	{
		ToGame();
		Do("press 360 200", "release");
		var generator = Find<ObstacleGenerator>();
		// After 600 frames no mole has appeared yet, while other obstacles have.
		Do("frames 600");
		var mole = generator.chances.First(c => c.obstacle is MoleObstacle);
		Assert.DoesNotContain(mole.pool, o => o.gameObject.activeSelf);
		Assert.Contains(generator.chances.SelectMany(c => c.pool), o => o.gameObject.activeSelf);
		// With every delay at 100 and the generator restarted, nothing becomes eligible within 200
		// frames, and the generator logs that no obstacle can spawn.
		foreach (var c in generator.chances) c.delay = 100;
		generator.Restart();
		Do("frames 200");
		Assert.Contains(Debug.lines, l => l.Contains("No obstacles in generator"));
	}

	[Fact]
	public void GeneratorPeriodShrinksToItsFloorAndPicksByWeight()
	{
		ToGame();
		var generator = Find<ObstacleGenerator>();
		generator.periodStart = 1;
		generator.periodDiscount = 0.1f;
		// Only coins carry weight, every delay is zero and each pool holds 10, so every spawn is a
		// coin and each spawn shows a period drop.
		foreach (var c in generator.chances) { c.chance = c.obstacle is MoneyObstacle ? 100 : 0; c.delay = 0; c.count = 10; }
		generator.Restart();
		Do("press 360 200", "release");
		// period is private and is read by reflection after each single engine step; only its
		// changes are recorded, with their times.
		var period = typeof(ObstacleGenerator).GetField("period", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		var seen = new System.Collections.Generic.List<(float time, float period)>();
		for (int i = 0; i < 150; i++)
		{
			Engine.Step();
			float now = (float)period.GetValue(generator);
			if (seen.Count == 0 || seen[seen.Count - 1].period != now) seen.Add((Time.time, now));
		}
		// seen[0] is the starting 1. Each spawn takes 0.1 off until the floor of 0.75, so 0.8 is
		// followed by 0.75 rather than 0.7.
		Assert.Equal(new[] { 0.9f, 0.8f, 0.75f }, seen.Skip(1).Take(3).Select(s => (float)System.Math.Round(s.period, 2)));
		// Each gap follows the period in force before the latest drop: 1 from the change to 0.9
		// until the change to 0.8, then 0.9 until 0.75. Both are checked to one decimal place.
		Assert.Equal(1f, seen[2].time - seen[1].time, 1);
		Assert.Equal(0.9f, seen[3].time - seen[2].time, 1);
		var active = generator.chances.Where(c => c.pool.Any(o => o.gameObject.activeSelf)).ToList();
		Assert.True(active.Single().obstacle is MoneyObstacle);
	}

	[Fact]
	public void GhostsRiseOnceSeenAndObstaclesRecycleAboveTheBand()
	{
		ToGame();
		Do("press 360 200", "release");
		// The ghost at -30 is not yet in view and stays put, while the one at -5 starts rising.
		var hidden = Spawn<GhostObstacle>(new Vector3(3, -30, 0));
		var ghost = Spawn<GhostObstacle>(new Vector3(3, -5, 0));
		Do("frames 10");
		Assert.True(ghost.transform.position.y > -5);
		Assert.Equal(-30, hidden.transform.position.y, 3);
		var rock = Spawn<RockObstacle>(new Vector3(0, -5, 0));
		Do("frames 2");
		// A rock moved one unit above the top of the limit block is deactivated and put back under
		// the obstacle pool.
		rock.transform.position = new Vector3(0, LimitBlock.GetInstance().Up + 1, 0);
		Do("frames 2");
		Assert.False(rock.gameObject.activeSelf);
		Assert.Equal(Find<ObstaclePool>().transform, rock.transform.parent);
	}

	[Fact]
	public void MolesCrossWithAShrinkingWallAndWormsWrap()
	{
		ToGame();
		Do("press 360 200", "release");
		var mole = Spawn<MoleObstacle>(new Vector3(0, -3, 0));
		float start = mole.GetComponentInChildren<Mole>().transform.position.x;
		Do("frames 30");
		Assert.NotEqual(start, mole.GetComponentInChildren<Mole>().transform.position.x);
		// The mole's wall shrinks below length 1 while the mole crosses.
		Assert.True(mole.GetComponentInChildren<MoleWall>().Length < 1);
		var worm = Spawn<WormObstacle>(new Vector3(0, -20, 0));
		float x = worm.transform.position.x;
		Do("frames 15");
		Assert.NotEqual(x, worm.transform.position.x);
	}

	[Fact]
	public void RocksTooCloseToTheLastOneAreRemoved()
	{
		ToGame();
		// chances[0] holds the rocks; two of them are activated by hand with the same seed, half a
		// unit apart.
		var rocks = Find<ObstacleGenerator>().chances[0].pool;
		var (first, second) = (rocks[0], rocks[1]);
		first.gameObject.SetActive(true);
		second.gameObject.SetActive(true);
		first.seed = second.seed = 1;
		second.transform.position = first.transform.position + new Vector3(0.5f, 0, 0);
		var filter = Find<RockObstacleFilter>();
		// The filter is applied in order, so the later rock, which is too close, is removed and
		// the first one stays.
		filter.apply(first);
		filter.apply(second);
		Assert.False(second.gameObject.activeSelf);
		Assert.True(first.gameObject.activeSelf);
		// After Remove, spawning a rock reuses that first pooled rock.
		first.Remove();
		Spawn<RockObstacle>(Vector3.zero);
		Assert.True(first.gameObject.activeSelf);
	}

	[Fact]
	public void ATouchedCoinFliesToTheCounterAndCountsOnce()
	{
		ToGame();
		Do("press 360 200", "release");
		// Each coin is put on the character and given 40 frames to fly to the counter and be
		// counted once.
		Spawn<MoneyObstacle>(Player.transform.position);
		Do("frames 40");
		Assert.Equal(1, Balance("currency_shell"));
		Assert.Contains("sound: coin", Printed);
		Spawn<MoneyObstacle>(Player.transform.position);
		Do("frames 40");
		Assert.Equal(2, Balance("currency_shell"));
		Assert.Equal("2", Find<UIInGameController>().moneyText.text);
		var icon = Find<UIInGameController>().moneyIcon;
		var rest = icon.scale;
		// Two coins 5 frames apart overlap their counter bounces; after 60 frames the icon is back
		// at its resting scale rather than left enlarged.
		Spawn<MoneyObstacle>(Player.transform.position);
		Do("frames 5");
		Spawn<MoneyObstacle>(Player.transform.position);
		Do("frames 60");
		Assert.Equal("4", Find<UIInGameController>().moneyText.text);
		Assert.Equal(rest.x, icon.scale.x, 3);
	}

	[Fact]
	public void WaterLiftsTheCharacterAndWithoutWaterItDrowns()
	{
		ToGame();
		// The water root starts with 10 pieces, and the character floats within 60 frames.
		Assert.Equal(10, Find<WaterController>().waterRoot.childCount);
		var inWater = Player.GetComponent<GAMEInWaterController>();
		Assert.True(Until(() => inWater.inWater, 60));
		Do("press 360 200", "release");
		Dig(8);
		// Eight strokes of digging use up some of the water pieces.
		Assert.True(Find<WaterController>().waterRoot.childCount < 10);
		// Moving 3 units left takes the character out of the water; with half a second of air and
		// a restarted timer it drowns within 30 frames, which hides the bubble and turns off
		// digging.
		Player.transform.position += new Vector3(-3, 0, 0);
		inWater.maxLifeWithoutWater = 0.5f;
		inWater.Restart();
		Do("frames 30");
		Assert.False(Find<Bubble>().GetComponent<Renderer>().enabled);
		Assert.False(Find<TouchDigging>().enabled);
	}

	[Fact]
	public void TheClawKillsWithItsAnimationScreenshotAndGameOver()
	{
		ToGame();
		Do("press 360 200", "release");
		Dig(2);
		int points = PlayerController.Points;
		// 5.8 units above the camera's centre is where the claw takes the character.
		Player.transform.position = new Vector3(0, Camera.main.transform.position.y + 5.8f, 0);
		Do("frames 40");
		Assert.True(MainController.isDead);
		Assert.Contains("sound: claw", Printed);
		// The death saves a screenshot, raises the best to the points scored, shows that best on
		// the game-over screen and posts it to the highscore board.
		Assert.True(File.Exists(ScreenshotController.ScreenShotName()));
		Assert.True(GameObject.Find("UIGameOver") != null);
		Assert.Equal(points, Balance("bestScore_Id"));
		Assert.Equal(points.ToString(), GameObject.Find("UIGameOver/Best").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(points, Social.best[GooglePlayAssets.leaderboard_highscores]);
	}

	[Fact]
	public void GhostsAndWormsKillAndTheBestIsKeptWhenNotBeaten()
	{
		// A best of 500 is not beaten by a run that scores almost nothing, so it stays.
		Soomla.Store.StoreInventory.GiveItem("bestScore_Id", 500);
		ToGame();
		Do("press 360 200", "release");
		Spawn<GhostObstacle>(Player.transform.position);
		Do("frames 40");
		Assert.True(GameObject.Find("UIGameOver") != null);
		Assert.Equal(500, Balance("bestScore_Id"));
		Assert.Equal("500", GameObject.Find("UIGameOver/Best").GetComponent<tk2dTextMesh>().text);
		Do("click Restart", "frames 5", "press 360 200", "release");
		Assert.False(MainController.isDead);
		var worm = Spawn<WormObstacle>(Player.transform.position);
		Do("frames 1");
		// The worm is placed on the character again after one frame, so the two overlap when the
		// 40 frames begin.
		worm.transform.position = Player.transform.position;
		Do("frames 40");
		Assert.True(GameObject.Find("UIGameOver") != null);
		Assert.Contains("sound: ghost volume", Printed);
		Assert.Contains("sound: worm volume", Printed);
	}

	[Fact]
	public void TheBestScoreMarkerPlaysOnceWhenPassedAndTheTutorialShowsOnTheFirstRun()
	{
		Soomla.Store.StoreInventory.GiveItem("bestScore_Id", 12);
		ToGame();
		// A best of 12 puts the marker 12 units down.
		Assert.Equal(-12, Find<BestScore>().transform.position.y, 3);
		Assert.NotNull(GameObject.Find("Tutorial/Hint"));
		Do("press 360 200");
		Assert.Null(GameObject.Find("Tutorial/Hint"));
		Do("release");
		Dig(12);
		Assert.True(PlayerController.Points > 12);
		// Splitting on the phrase and subtracting one counts how often it appears: the highscore
		// sound plays exactly once, even though the run goes well past 12.
		Assert.Equal(1, Printed.Split("sound: highscore").Length - 1);
		Do("click Pause", "click Restart", "frames 5");
		// The tutorial hint is not shown again on a restarted run.
		Assert.Null(GameObject.Find("Tutorial/Hint"));
	}

	[Fact]
	public void PauseStopsPlayDiggingAndMusicUntilResumed()
	{
		ToGame();
		// Pausing stops digging and the music; Resume brings both back, and Exit from the pause
		// screen returns to the menu.
		Do("press 360 200", "release", "click Pause");
		Assert.True(MainController.isPause);
		Assert.False(Find<TouchDigging>().canDig);
		Assert.Contains("sound: music paused", Printed);
		Assert.NotNull(GameObject.Find("UIPause"));
		Do("click Resume");
		Assert.False(MainController.isPause);
		Assert.True(Find<TouchDigging>().canDig);
		Assert.Contains("sound: music resumed", Printed);
		Do("click Pause", "click Exit", "frames 2");
		Assert.Equal("Menu", Engine.sceneName);
	}
}
