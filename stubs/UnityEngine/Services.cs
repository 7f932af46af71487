// Stand-in for the engine's services: time, input, screen, application and scene loads, WWW, PlayerPrefs, Debug, GUI, Social, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1;
		internal static void Advance(float step)
		{
			deltaTime = step * timeScale;
			time += deltaTime;
			frameCount++;
		}
		internal static void Reset() { deltaTime = time = 0; frameCount = 0; timeScale = 1; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; private set; }
		static bool pressed;
		/// <summary>
		/// Only button 0 can read as down in this stub, whereas Unity reports each mouse button
		/// separately.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		/// <summary>Set by the start: the touch in screen pixels and whether it is down.</summary>
		public static void Set(Vector3 position, bool down) { mousePosition = position; pressed = down; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed 720 by 1280 fields that any code may overwrite; in Unity, Screen.width
		/// and Screen.height are read-only and follow the real display.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This always returns the same string, whereas Unity gives an identifier particular to the
		/// device.
		/// </summary>
		public static string deviceUniqueIdentifier => "local-device";
	}

	public static class Resources
	{
		/// <summary>
		/// This unloads nothing and returns an operation that is already done; Unity frees unused
		/// assets through an operation that completes later.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(null) { done = true };
	}

	public static class Application
	{
		public static bool runInBackground;
		public static string persistentDataPath
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static readonly List<string> openedUrls = new List<string>();
		/// <summary>
		/// This records and prints the link rather than opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url) { openedUrls.Add(url); Engine.Print("open url: " + url); }
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pendingLoad = new AsyncOperation(name) { allowSceneActivation = true, progress = 0.9f };
		/// <summary>Progress climbs to exactly 0.9 and waits there until allowSceneActivation.</summary>
		public static AsyncOperation LoadLevelAsync(string name) => Engine.pendingLoad = new AsyncOperation(name);
	}

	public class AsyncOperation : YieldInstruction
	{
		readonly string scene;
		internal bool done;
		public bool allowSceneActivation;
		public float progress { get; internal set; }
		public bool isDone => done;
		internal AsyncOperation(string scene) { this.scene = scene; }
		internal void Tick()
		{
			if (progress < 0.9f) { progress = Math.Min(progress + 0.3f, 0.9f); return; }
			if (!allowSceneActivation) return;
			Engine.pendingLoad = null;
			Engine.LoadScene(scene);
			progress = 1;
			done = true;
		}
	}

	/// <summary>A real HTTP GET; honours the http_proxy setting.</summary>
	public class WWW
	{
		readonly Task<string> request;
		public WWW(string url)
		{
			var proxy = Environment.GetEnvironmentVariable("http_proxy");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
			if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
			request = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) }.GetStringAsync(url);
		}
		public bool isDone => request.IsCompleted;
		public string text => request.IsCompletedSuccessfully ? request.Result : "";
		public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;
		/// <summary>Spaces become '+', as the engine encodes them.</summary>
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	/// <summary>Saved to a file in Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File))
					{
						int i = line.IndexOf('=');
						if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
					}
				return values;
			}
		}
		internal static void Reload() => values = null;
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() => Values.Clear();
		public static void Save() => System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Debug
	{
		public static readonly List<string> lines = new List<string>();
		static void Write(string line) { lines.Add(line); Engine.Print(line); }
		public static void Log(object message) => Write("log: " + message);
		public static void LogWarning(object message) => Write("warning: " + message);
		public static void LogError(object message) => Write("error: " + message);
		public static void LogException(Exception e) => Write("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		/// <summary>
		/// This draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class GUILayout
	{
		/// <summary>The boxes drawn this frame.</summary>
		public static readonly List<string> boxes = new List<string>();
		/// <summary>
		/// Space leaves no room here, and Box records its text instead of drawing it, so tests can
		/// read what was shown.
		/// </summary>
		public static void Space(float pixels) { }
		public static void Box(string text) => boxes.Add(text);
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	/// <summary>A local sign-in: the player signs in at once; the best score of each board is kept.</summary>
	public static class Social
	{
		class LocalUser : SocialPlatforms.ILocalUser
		{
			public void Authenticate(Action<bool> callback) { Engine.Print("social: signed in"); callback(true); }
		}
		public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
		public static readonly Dictionary<string, long> best = new Dictionary<string, long>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!best.TryGetValue(board, out var b) || b < score) best[board] = score;
			Engine.Print("social: score " + score + " posted to " + board);
			callback(true);
		}
		public static void ShowLeaderboardUI() =>
			Engine.Print("social: leaderboard " + string.Join(", ", best.Select(p => p.Key + " best " + p.Value)));
	}
}
