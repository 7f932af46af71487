using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start in-process on a fresh data folder and keeps what it prints.</summary>
public class Harness
{
	protected readonly StringWriter output = new StringWriter();
	static int timePort;

	protected Harness()
	{
		var data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
		Engine.Out = output;
		Soomla.Store.AppStore.answerPaid = false;
		UnityEngine.Advertisements.Advertisement.ready = true;
		UnityEngine.Random.InitState(7);
		Play.Program.Boot();
	}

	/// <summary>Points http_proxy at an in-process replacement time server.</summary>
	protected static void TimeServerUp()
	{
		if (timePort == 0)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			timePort = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(() => TimeServer.Serve(listener)) { IsBackground = true }.Start();
		}
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + timePort);
	}

	protected void Do(params string[] commands)
	{
		foreach (var c in commands) Play.Program.Do(c);
	}

	/// <summary>Steps frames until the condition holds (at most limit frames), giving web replies time.</summary>
	protected bool Until(Func<bool> condition, int limit = 900)
	{
		for (int i = 0; i < limit && !condition(); i++)
		{
			Engine.Step();
			Thread.Sleep(1);
		}
		return condition();
	}

	protected void ToGame()
	{
		Do("frames 2", "click Play");
		Assert.True(Until(() => Engine.sceneName == "Game"));
		Do("frames 3");
	}

	/// <summary>Makes the generator spawn one obstacle of type T (as its weighted pick would), then moves it.</summary>
	protected static T Spawn<T>(Vector3 position) where T : DynamicObstacle
	{
		var generator = Find<ObstacleGenerator>();
		var entry = generator.chances.First(c => c.obstacle is T);
		typeof(ObstacleGenerator).GetMethod("Create", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(generator, new object[] { entry });
		var obstacle = (T)entry.pool.Last(o => o.gameObject.activeSelf);
		obstacle.transform.position = position;
		return obstacle;
	}

	protected static PlayerController Player => Find<PlayerController>();

	protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	protected string Printed => output.ToString();
	protected static int Balance(string id) => Soomla.Store.StoreInventory.GetItemBalance(id);
}
