// The start: the engine's player stand-in. Loads Splash and plays the game from typed commands, 30 frames a second.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Play
{
	public static class Program
	{
		/// <summary>
		/// Reads one command per line until input ends or Do returns false for quit, then saves
		/// PlayerPrefs once.
		/// </summary>
		public static void Main()
		{
			Boot();
			for (string line; (line = Console.ReadLine()) != null;)
				if (!Do(line)) break;
			PlayerPrefs.Save();
		}

		/// <summary>A fresh player: scenes registered, Splash loaded, and its first frame and the menu's (with its Starts) played.</summary>
		public static void Boot()
		{
			Engine.Reset();
			// Register runs before LoadScene, so Splash, Menu and Game are known by name when
			// Splash is loaded.
			Scenes.Register();
			Engine.LoadScene("Splash");
			Engine.Frames(2);
		}

		static GameObject Named(string name)
		{
			// GameObject.Find returns only active objects, so a hidden window or button is
			// reported as missing. Callers get null and carry on through ?. or a null check.
			var go = GameObject.Find(name);
			if (go == null) Engine.Print("no active object named " + name);
			return go;
		}

		/// <summary>Runs one command; false on quit.</summary>
		public static bool Do(string line)
		{
			// Empty entries are dropped, so "  frames   3" gives ["frames", "3"], and a blank line
			// does nothing but keep the loop going.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			// A missing argument raises IndexOutOfRangeException, a bad number FormatException,
			// and an unknown enum name ArgumentException. These print "bad command" and reading
			// continues; any other exception leaves Do.
			try
			{
				switch (words[0])
				{
					case "quit": return false;
					case "frames": Engine.Frames(int.Parse(words[1])); break;
					case "press":
					// press and move are the same command. release reuses Input.mousePosition and
					// changes only the flag to false. Each of the three plays exactly one frame.
					case "move": Input.Set(new Vector3(F(words[1]), F(words[2]), 0), true); Engine.Step(); break;
					case "release": Input.Set(Input.mousePosition, false); Engine.Step(); break;
					case "click":
						var item = Named(words[1])?.GetComponent<tk2dUIItem>();
						// One frame is played whether the tap worked, was refused or found
						// nothing.
						if (item != null && !item.Tap()) Engine.Print(words[1] + " is disabled");
						else if (item == null) Engine.Print("nothing to tap on " + words[1]);
						Engine.Step();
						break;
					case "swipe":
						var area = Named(words[1])?.GetComponent<tk2dUISnapScrollableArea>();
						if (area != null) area.Swipe(int.Parse(words[2]));
						else Engine.Print("nothing to swipe on " + words[1]);
						Engine.Step();
						break;
					// Passes every word after "invite" as the answer's arguments, then plays a
					// frame.
					case "invite": Soomla.Profile.SoomlaProfile.AnswerInvite(words.Skip(1).ToArray()); Engine.Step(); break;
					case "look": Look(); break;
					case "inspect": Inspect(Named(words[1])); break;
					case "set": Set(words[1], string.Join(" ", words.Skip(2))); break;
					case "new": New(words[1], words.Skip(2)); break;
					case "load": Application.LoadLevel(words[1]); Engine.Step(); break;
					default: Engine.Print("unknown command: " + words[0] + " (frames, press, move, release, click, swipe, invite, look, inspect, set, new, load, quit)"); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Engine.Print("bad command: " + line);
			}
			return true;
		}

		/// <summary>
		/// Uses the invariant culture, so "1.5" is read with a dot as the decimal separator
		/// whatever the machine's locale.
		/// </summary>
		static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		static void Look()
		{
			Engine.Print("scene " + Engine.sceneName);
			var ui = GameObject.FindGameObjectWithTag("UICamera");
			if (ui != null)
				Engine.Print("windows: " + string.Join(", ", ui.GetComponentsInChildren<Transform>().Where(t => t.parent == ui.transform || t.parent?.parent == ui.transform && t.parent.GetComponent<InGameMenuController>() != null)
					.Where(t => t.GetComponent<InGameMenuController>() == null).Select(t => t.name)));
			// FindObjectsOfType returns only active objects. Text meshes with empty text or off
			// screen are left out.
			foreach (var text in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)).Cast<tk2dTextMesh>().Where(t => t.text != "" && OnScreen(t.transform)))
				Engine.Print("text " + text.transform.parent?.name + "/" + text.name + ": " + text.text);
			var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
			if (player != null && Camera.main != null)
				Engine.Print("player at screen " + Camera.main.WorldToScreenPoint(player.transform.position) + ", points " + PlayerController.Points);
			foreach (var o in UnityEngine.Object.FindObjectsOfType(typeof(DynamicObstacle)).Cast<DynamicObstacle>())
				if (OnScreen(o.transform))
					Engine.Print("obstacle " + o.name + " at screen " + Camera.main.WorldToScreenPoint(o.transform.position) + ", world " + o.transform.position);
			// Newlines become " / " so each box prints on one line.
			foreach (var box in GUILayout.boxes) Engine.Print("box: " + box.Replace("\n", " / "));
		}

		/// <summary>In the view of the camera it hangs under, or else of the main camera.</summary>
		static bool OnScreen(Transform t)
		{
			var cam = Camera.main;
			// With no camera at all, the point is taken as (0, 0, 0), which passes the test.
			// Points exactly on the screen's edges count as on screen.
			for (var p = t; p != null; p = p.parent) if (p.GetComponent<Camera>() != null) { cam = p.GetComponent<Camera>(); break; }
			var at = cam == null ? Vector3.zero : cam.WorldToScreenPoint(t.position);
			return at.x >= 0 && at.y >= 0 && at.x <= Screen.width && at.y <= Screen.height;
		}

		static void Inspect(GameObject go)
		{
			// Named has already printed a message when nothing was found.
			if (go == null) return;
			var t = go.transform;
			Engine.Print(go.name + " at " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale + (go.activeSelf ? " active" : " inactive"));
			// Transform is skipped because position, rotation and scale are already on the first
			// line. Properties are listed only when they are writable, of value type and declared
			// in the game's assembly (that of Character), which leaves out the engine's own
			// properties.
			foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
			{
				Engine.Print("  " + c.GetType().Name);
				foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					Engine.Print("    " + f.Name + " = " + Show(f.GetValue(c)));
				foreach (var p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.PropertyType.IsValueType && p.DeclaringType.Assembly == typeof(Character).Assembly))
					Engine.Print("    " + p.Name + " = " + Show(p.GetValue(c)));
			}
		}

		static string Show(object v)
		{
			// Array items are shown through Show itself. A UnityEngine.Object compares equal to
			// null through the engine's overloaded ==, so a destroyed object prints "null".
			// Game-assembly structs that are neither primitives nor enums expand into their public
			// fields, recursively. Anything else goes through Convert.ToString with the invariant
			// culture.
			if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Show)) + "]";
			if (v is Mesh m) return m.name + ": " + m.vertexCount + " vertices, first " + (m.vertexCount > 0 ? m.vertices[0] + " uv " + m.uv[0] : "none");
			if (v is Material mat) return "material " + mat.color;
			if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
			if (v != null && v.GetType().IsValueType && !v.GetType().IsPrimitive && !v.GetType().IsEnum && v.GetType().Assembly == typeof(Character).Assembly)
				return "{" + string.Join(", ", v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Show(f.GetValue(v)))) + "}";
			return Convert.ToString(v, CultureInfo.InvariantCulture) ?? "null";
		}

		static void Set(string path, string value)
		{
			// The path is OBJECT.COMPONENT.MEMBER and needs all three parts, or it becomes a bad
			// command. The component is the first whose short type name matches. A field, public
			// or not, is preferred over a property, which must be public and writable. For
			// example, "set Player.PlayerController.startPosition 0,2" stores Vector3(0, 2, 0) and
			// prints the value read back.
			var parts = path.Split('.');
			var go = Named(parts[0]);
			var c = go?.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[1]);
			var f = c?.GetType().GetField(parts[2], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			var p = f != null ? null : c?.GetType().GetProperty(parts[2]);
			if (f == null && p?.CanWrite != true) { Engine.Print("nothing to set at " + path); return; }
			if (f != null) f.SetValue(c, Parse(value, f.FieldType)); else p.SetValue(c, Parse(value, p.PropertyType));
			Engine.Print(path + " = " + Show(f != null ? f.GetValue(c) : p.GetValue(c)));
		}

		/// <summary>Numbers, words, enums, "x,y[,z]" vectors; structs as "field=value;…", arrays with '|' between items.</summary>
		static object Parse(string value, Type type)
		{
			// The order of tests matters. Enums and Vector2/Vector3 are non-primitive value types
			// too, so they must be handled before the field-by-field struct branch. An engine
			// object type is found by object name: the GameObject itself, or else its component of
			// that type, which is null if absent. "1,2" as a Vector3 gives z = 0. Strings and
			// numbers fall through to Convert.ChangeType.
			if (type.IsArray)
			{
				// For int[], "0|1|2" gives three items, each parsed on its own through Parse.
				var items = value.Split('|');
				var a = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Parse(items[i], type.GetElementType()), i);
				return a;
			}
			if (type.IsEnum) return Enum.Parse(type, value);
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				var go = GameObject.Find(value);
				return type == typeof(GameObject) ? go : go?.GetComponent(type);
			}
			if (type == typeof(Vector2) || type == typeof(Vector3))
			{
				var n = value.Split(',').Select(F).ToArray();
				return type == typeof(Vector2) ? (object)new Vector2(n[0], n[1]) : new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			}
			if (type.IsValueType && !type.IsPrimitive)
			{
				var o = Activator.CreateInstance(type);
				// Each "name=value" pair between semicolons sets that public field, so "a=1;b=2"
				// fills a and b. A value may itself be an array, as "faces=0|1".
				foreach (var pair in value.Split(';').Select(p => p.Split('=')))
					type.GetField(pair[0]).SetValue(o, Parse(pair[1], type.GetField(pair[0]).FieldType));
				return o;
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		/// <summary>An object with those scripts, as in the editor; PARENT/NAME puts it under a live object.</summary>
		static void New(string name, System.Collections.Generic.IEnumerable<string> scripts)
		{
			// Each name is looked up by full name in the game's assembly first. Failing that, it
			// is tried as "UnityEngine." plus the name in the assembly that holds Engine, so
			// "Camera" can resolve to UnityEngine.Camera. Any unknown or non-component name aborts
			// before an object is made.
			var types = scripts.Select(s => typeof(PlayerController).Assembly.GetType(s) ?? typeof(Engine).Assembly.GetType("UnityEngine." + s)).ToList();
			if (types.Any(t => t == null || !typeof(Component).IsAssignableFrom(t))) { Engine.Print("unknown script in: " + string.Join(" ", scripts)); return; }
			// The last slash splits the parent path from the new name, so "UI/UIPause/Extra" looks
			// up "UI/UIPause", which GameObject.Find resolves as a path.
			int slash = name.LastIndexOf('/');
			var parent = slash < 0 ? null : Named(name.Substring(0, slash));
			if (slash >= 0 && parent == null) return;
			var go = new GameObject(name.Substring(slash + 1));
			// Components are added while the object is inactive, so their Awake and OnEnable run
			// only on activation, with every listed script already present.
			go.SetActive(false);
			go.transform.SetParent(parent?.transform, false);
			foreach (var t in types) go.AddComponent(t);
			go.SetActive(true);
			Engine.Print("new " + go.name + " with " + string.Join(", ", types.Select(t => t.Name)));
		}
	}
}
