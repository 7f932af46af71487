// Stand-in for the engine's player loop: lifecycle, messages, coroutines, cloning, destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player that runs the scripts: the start registers scene builders here and steps frames.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int prefabDepth;
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
		internal static AsyncOperation pendingLoad;
		/// <summary>
		/// Every Step advances time by this fixed amount, unlike Unity, where deltaTime follows the
		/// real length of each frame.
		/// </summary>
		public static float frameTime = 1f / 30f;
		public static TextWriter Out = Console.Out;
		public static string sceneName = "";
		public static int sceneIndex = -1;

		public static void Print(string line) => Out.WriteLine(line);

		/// <summary>Registers a scene by name; its index is the order of registration.</summary>
		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Builds a prefab: objects made inside are outside any scene.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			prefabDepth++;
			try { return build(); }
			finally { prefabDepth--; }
		}

		/// <summary>Drops every object, scene and static engine state: a fresh player.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear(); pendingStart.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			scenes.Clear(); visible.Clear(); pendingLoad = null; sceneName = ""; sceneIndex = -1;
			Time.Reset(); Input.Set(Vector3.zero, false); GUILayout.boxes.Clear(); PlayerPrefs.Reload();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Step(); }

		public static void Step()
		{
			Time.Advance(frameTime);
			RunStarts();
			// Physics is stepped once per frame with that frame's deltaTime, and no FixedUpdate or
			// LateUpdate message is sent. Unity instead runs FixedUpdate and physics on a fixed
			// timestep, zero or more times a frame, and sends LateUpdate after Update.
			Physics2D.Step(Time.deltaTime);
			foreach (var b in Behaviours()) if (b.started && b.enabled && b.go.live) Call(b, "Update");
			Resume(false);
			Visibility();
			GUILayout.boxes.Clear();
			// OnGUI is sent once per frame here, unlike Unity, which calls it once per GUI event
			// and so usually several times a frame.
			foreach (var b in Behaviours()) if (b.started && b.enabled && b.go.live) Call(b, "OnGUI");
			Resume(true);
			Destroys();
			if (pendingLoad != null) pendingLoad.Tick();
		}

		static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				var batch = pendingStart.ToArray();
				pendingStart.Clear();
				foreach (var b in batch)
					if (!b.destroyed && !b.started && b.enabled && b.go.live) { b.started = true; Call(b, "Start"); }
			}
		}

		internal static IEnumerable<Component> Components(Type type)
		{
			foreach (var go in objects.ToArray())
				if (go.live && !go.destroyed)
					foreach (var c in go.components.ToArray())
						if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		internal static List<MonoBehaviour> Behaviours() => Components(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();

		internal static void UpdateLive(GameObject go)
		{
			bool now = !go.prefab && !go.destroyed && go.activeInHierarchy;
			if (now != go.live)
			{
				go.live = now;
				foreach (var c in go.components.ToArray())
					if (now) Activate(c); else Deactivate(c);
			}
			foreach (var child in go.transform.children.ToArray()) UpdateLive(child.gameObject);
		}

		internal static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && c.go.live) EnableChanged(b);
		}

		static void Deactivate(Component c)
		{
			if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
			if (c is MonoBehaviour m) StopCoroutines(m);
		}

		internal static void EnableChanged(Behaviour b)
		{
			if (!b.enabled) { Call(b, "OnDisable"); return; }
			Call(b, "OnEnable");
			if (b is MonoBehaviour m && !m.started && !pendingStart.Contains(m)) pendingStart.Add(m);
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}

		/// <summary>Calls the named method with 0 or 1 parameter; an exception is logged and play goes on.</summary>
		internal static bool Call(Component c, string name, object value = null, bool withValue = false)
		{
			if (!(c is MonoBehaviour)) return false;
			var found = Methods(c.GetType(), name);
			MethodInfo m = null;
			if (withValue && value != null) m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (m == null) m = found.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null && withValue) m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			if (m == null) return false;
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
			}
			catch (TargetInvocationException ex)
			{
				Exception inner = ex;
				while (inner is TargetInvocationException && inner.InnerException != null) inner = inner.InnerException;
				Debug.LogException(inner);
			}
			return true;
		}

		internal static bool Message(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (var c in go.components.ToArray())
				if (!c.destroyed) received |= Call(c, name, value, true);
			return received;
		}

		// Coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.ToArray())
				if (co.owner == (object)owner) { co.done = true; coroutines.Remove(co); }
		}

		static void Advance(Coroutine co)
		{
			if (co.done) return;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			co.wait = co.routine.Current;
			co.frame = Time.frameCount;
			co.since = Time.time;
			if (co.wait is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !co.owner.go.live) continue;
				bool ready;
				switch (co.wait)
				{
					case WaitForEndOfFrame _: ready = endOfFrame && co.frame <= Time.frameCount; break;
					case WaitForSeconds w: ready = !endOfFrame && Time.time >= co.since + w.seconds; break;
					case Coroutine other: ready = !endOfFrame && other.done; break;
					case WWW www: ready = !endOfFrame && www.isDone; break;
					case AsyncOperation op: ready = !endOfFrame && op.isDone; break;
					default: ready = !endOfFrame && co.frame < Time.frameCount; break;
				}
				if (ready) Advance(co);
			}
		}

		// Destroys
		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null)) pendingDestroy.Add(obj);
		}

		static void Destroys()
		{
			var due = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (var obj in due) DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			// Destroying a Transform here destroys its whole GameObject, unlike Unity, which
			// refuses and logs an error.
			if (obj is Transform tr) obj = tr.gameObject;
			if (obj is GameObject go)
			{
				go.transform.parent?.children.Remove(go.transform);
				DestroyTree(go);
			}
			else if (obj is Component c)
			{
				if (c.go.live) Deactivate(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.live) foreach (var c in go.components.ToArray()) Deactivate(c);
			go.live = false;
			foreach (var c in go.components.ToArray()) { if (c.awoken) Call(c, "OnDestroy"); c.destroyed = true; }
			go.destroyed = true;
			objects.Remove(go);
			foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
		}

		// Scenes
		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

		/// <summary>Destroys all but the kept objects, builds the scene, then sends OnLevelWasLoaded.</summary>
		public static void LoadScene(string name)
		{
			int index = SceneIndex(name);
			if (index < 0) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); return; }
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			pendingDestroy.RemoveAll(o => o.destroyed);
			sceneName = name;
			sceneIndex = index;
			scenes[index].build();
			foreach (var b in Behaviours()) Call(b, "OnLevelWasLoaded", index, true);
		}

		// Visibility against the main camera
		static void Visibility()
		{
			// Visibility is tested only against the main camera's 2D view rectangle. In Unity a
			// renderer counts as visible when any camera renders it, the Scene view's included.
			var cam = Camera.main;
			Rect view = cam == null ? new Rect() : cam.ViewRect();
			foreach (var r in Components(typeof(Renderer)).Cast<Renderer>().ToList())
			{
				var b = r.bounds;
				bool now = cam != null && r.enabled && view.Overlaps(new Rect(b.min.x, b.min.y, b.size.x, b.size.y));
				if (now == visible.Contains(r)) continue;
				if (now) visible.Add(r); else visible.Remove(r);
				Message(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
			visible.RemoveWhere(r => r.destroyed || !r.go.live);
		}

		// Cloning (Instantiate)
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var srcRoot = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var rootCopy = CopyTree(srcRoot, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			rootCopy.name = srcRoot.name + "(Clone)";
			if (position.HasValue) rootCopy.transform.position = position.Value;
			if (rotation.HasValue) rootCopy.transform.rotation = rotation.Value;
			if (prefabDepth == 0)
				foreach (var go in map.Values.OfType<GameObject>()) { go.prefab = false; objects.Add(go); }
			UpdateLive(rootCopy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			prefabDepth++;
			var dst = new GameObject(src.name);
			prefabDepth--;
			dst.tag = src.tag;
			dst.layer = src.layer;
			if (!src.activeSelf) dst.SetActive(false);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = dst;
				dst.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children) CopyTree(child.gameObject, dst.transform, map);
			return dst;
		}

		static bool EngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

		static IEnumerable<FieldInfo> SerializedFields(Type type, bool all)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !all) continue;
					if (all || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
			foreach (var f in SerializedFields(src.GetType(), EngineType(src.GetType())))
				if (!f.IsInitOnly) f.SetValue(dst, CloneValue(f.GetValue(src), f.FieldType, map));
		}

		static object CloneValue(object v, Type type, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || EngineType(t) && t.IsValueType) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), t.GetElementType(), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(CloneValue(e, t.GetGenericArguments()[0], map));
				return nl;
			}
			// A delegate, or an object of a class without [Serializable], becomes null on the
			// clone (a struct becomes its default), overwriting any field initializer. Unity does
			// not serialize such fields, so its clone keeps the initializer's value.
			if (typeof(Delegate).IsAssignableFrom(t) || !t.IsDefined(typeof(SerializableAttribute), false))
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			var n = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
			foreach (var f in SerializedFields(t, false)) f.SetValue(n, CloneValue(f.GetValue(v), f.FieldType, map));
			return n;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float since;
		internal bool done;
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
