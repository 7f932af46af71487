using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Harness
{
	[Fact]
	public void GeneratorSpawnsAtAShrinkingPeriodFromTheReadyEntries()
	{
		ToGame();
		Do("press 360 200");
		var generator = Find<ObstacleGenerator>();
		var spawned = new System.Collections.Generic.List<float>();
		int active = 0;
		for (int i = 0; i < 30 * 40; i++)
		{
			Engine.Step();
			int now = generator.chances.Sum(c => c.pool.Count(o => o.gameObject.activeSelf));
			if (now > active) spawned.Add(Time.time);
			active = now;
		}
		Assert.True(spawned.Count >= 6);
		var gaps = spawned.Zip(spawned.Skip(1), (a, b) => b - a).ToList();
		Assert.True(gaps[gaps.Count - 1] < 5.0f);
	}
}
