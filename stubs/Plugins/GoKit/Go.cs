// Stand-in for the GoKit tween plug-in: tweens, flows and chains of property tweens, updated every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Only six ease types exist here, where GoKit's own enum also has families such as Quad, Cubic,
/// Elastic and Bounce.
/// </summary>
public enum GoEaseType { Linear, SineIn, SineOut, SineInOut, BackIn, BackOut }
public enum GoLoopType { RestartFromBeginning, PingPong }

/// <summary>Runs the tweens; lives on a kept object of its own.</summary>
public class Go : MonoBehaviour
{
	static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	static Go instance;

	/// <summary>Starts a tween at once.</summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween(target, duration, config);
		tween.play();
		return tween;
	}

	internal static void Add(AbstractGoTween tween)
	{
		if (instance == null)
		{
			tweens.Clear();
			var go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		if (!tweens.Contains(tween)) tweens.Add(tween);
	}

	internal static void Remove(AbstractGoTween tween) => tweens.Remove(tween);

	void Update()
	{
		// Every tween advances in Update by the scaled Time.deltaTime; GoKit can also drive a
		// tween in LateUpdate, FixedUpdate or independently of the time scale.
		foreach (var tween in tweens.ToArray())
			if (tween.playing) tween.SetTime(tween.elapsed + Time.deltaTime);
	}
}

public class GoTweenConfig
{
	internal readonly List<(string name, object value, bool relative, bool yOnly, bool material)> properties = new List<(string, object, bool, bool, bool)>();
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoEaseType easeType;
	internal Action<AbstractGoTween> iterationEnd, complete;

	GoTweenConfig Add(string name, object value, bool relative, bool yOnly = false, bool material = false)
	{
		properties.Add((name, value, relative, yOnly, material));
		return this;
	}
	public GoTweenConfig position(Vector3 end, bool isRelative = false) => Add("position", end, isRelative);
	public GoTweenConfig localPosition(Vector3 end, bool isRelative = false) => Add("localPosition", end, isRelative);
	public GoTweenConfig scale(Vector3 end, bool isRelative = false) => Add("localScale", end, isRelative);
	/// <summary>
	/// Only Vector3 and Color properties can be tweened here; GoKit's config also offers float,
	/// int, rotation and other property tweens.
	/// </summary>
	public GoTweenConfig vector3Prop(string propertyName, Vector3 end, bool isRelative = false) => Add(propertyName, end, isRelative);
	public GoTweenConfig vector3YProp(string propertyName, float endValue, bool isRelative = false) => Add(propertyName, new Vector3(0, endValue, 0), isRelative, true);
	public GoTweenConfig colorProp(string propertyName, Color end, bool isRelative = false) => Add(propertyName, end, isRelative);
	public GoTweenConfig materialColor(Color end, bool isRelative = false) => Add("color", end, isRelative, false, true);
	public GoTweenConfig setIterations(int count, GoLoopType type = GoLoopType.RestartFromBeginning) { iterations = count; loopType = type; return this; }
	public GoTweenConfig setEaseType(GoEaseType type) { easeType = type; return this; }
	public GoTweenConfig onIterationEnd(Action<AbstractGoTween> action) { iterationEnd = action; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> action) { complete = action; return this; }
}

public abstract class AbstractGoTween
{
	public bool autoRemoveOnComplete = true;
	internal bool playing, inCollection;
	internal float elapsed;
	protected int iterations = 1;
	protected GoLoopType loopType;
	protected Action<AbstractGoTween> iterationEnd, complete;
	public abstract float duration { get; }
	public float totalDuration => iterations < 0 ? float.PositiveInfinity : duration * iterations;

	public void play()
	{
		playing = true;
		if (!inCollection) Go.Add(this);
	}
	public void pause() => playing = false;
	/// <summary>
	/// The skipDelay flags of restart, goToAndPlay and goTo are ignored here, since the config
	/// offers no delay; in GoKit a tween can have one, and the flag skips it.
	/// </summary>
	public void restart(bool skipDelay = true) { goTo(0); play(); }
	public void goToAndPlay(float time, bool skipDelay = true) { goTo(time); play(); }
	/// <summary>Jumps to the time without callbacks.</summary>
	public void goTo(float time, bool skipDelay = true)
	{
		elapsed = -1;
		Apply(time, false);
		elapsed = time;
	}

	/// <summary>Advances to the time, with the callbacks of the iterations passed on the way.</summary>
	internal void SetTime(float time)
	{
		float before = elapsed;
		time = Math.Min(time, totalDuration);
		Apply(time, true);
		elapsed = time;
		if (duration > 0)
			for (int i = (int)Math.Floor(Math.Max(before, 0) / duration) + 1; i * duration <= time && (iterations < 0 || i <= iterations); i++)
				if (i * duration > before) iterationEnd?.Invoke(this);
		if (before < totalDuration && time >= totalDuration)
		{
			playing = false;
			complete?.Invoke(this);
			if (autoRemoveOnComplete && !inCollection) Go.Remove(this);
		}
	}

	/// <summary>Where in one iteration the time falls, 0 to 1, reversed on PingPong's way back.</summary>
	protected float Progress(float time)
	{
		if (duration <= 0) return 1;
		if (time >= totalDuration) return loopType == GoLoopType.PingPong && iterations % 2 == 0 ? 0 : 1;
		int iteration = (int)(time / duration);
		float t = (time - iteration * duration) / duration;
		return loopType == GoLoopType.PingPong && iteration % 2 == 1 ? 1 - t : t;
	}

	internal abstract void Apply(float time, bool callbacks);
}

public class GoTween : AbstractGoTween
{
	readonly object target;
	readonly float tweenDuration;
	readonly GoEaseType easeType;
	readonly List<(string name, object value, bool relative, bool yOnly, bool material)> properties;
	object[] starts;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		tweenDuration = duration;
		properties = config.properties;
		iterations = config.iterations;
		loopType = config.loopType;
		easeType = config.easeType;
		iterationEnd = config.iterationEnd;
		complete = config.complete;
	}

	public override float duration => tweenDuration;

	object Owner(bool material) => material ? ((Component)target).GetComponent<Renderer>().material : target;
	static PropertyInfo Property(object owner, string name) => owner.GetType().GetProperty(name);
	static FieldInfo Field(object owner, string name) => owner.GetType().GetField(name);
	static object Get(object owner, string name) => Property(owner, name)?.GetValue(owner) ?? Field(owner, name).GetValue(owner);
	static void Set(object owner, string name, object value)
	{
		var p = Property(owner, name);
		if (p != null) p.SetValue(owner, value); else Field(owner, name).SetValue(owner, value);
	}

	internal override void Apply(float time, bool callbacks)
	{
		if (target is UnityEngine.Object o && o == null) return;
		if (starts == null) starts = properties.Select(p => Get(Owner(p.material), p.name)).ToArray();
		float t = Ease(Progress(time));
		for (int i = 0; i < properties.Count; i++)
		{
			var p = properties[i];
			object value;
			if (p.value is Color c)
			{
				var s = (Color)starts[i];
				var end = p.relative ? new Color(s.r + c.r, s.g + c.g, s.b + c.b, s.a + c.a) : c;
				value = Color.LerpUnclamped(s, end, t);
			}
			else
			{
				var s = (Vector3)starts[i];
				var v = (Vector3)p.value;
				var end = p.relative ? s + v : p.yOnly ? new Vector3(s.x, v.y, s.z) : v;
				var now = Vector3.LerpUnclamped(s, end, t);
				if (p.yOnly) now = new Vector3(((Vector3)Get(Owner(p.material), p.name)).x, now.y, ((Vector3)Get(Owner(p.material), p.name)).z);
				value = now;
			}
			Set(Owner(p.material), p.name, value);
		}
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (easeType)
		{
			case GoEaseType.SineIn: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case GoEaseType.SineOut: return Mathf.Sin(t * Mathf.PI / 2);
			case GoEaseType.SineInOut: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
			case GoEaseType.BackIn: return t * t * ((s + 1) * t - s);
			case GoEaseType.BackOut: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t;
		}
	}
}

/// <summary>Tweens at start times; built paused. A tween inside runs only through it.</summary>
public class GoTweenFlow : AbstractGoTween
{
	protected readonly List<(float start, AbstractGoTween tween)> items = new List<(float, AbstractGoTween)>();
	/// <summary>
	/// A flow here takes no config, so it runs once with no callbacks; GoKit's flow accepts a
	/// GoTweenCollectionConfig for iterations, loop type and callbacks.
	/// </summary>
	public GoTweenFlow() { Go.Add(this); }
	public override float duration => items.Count == 0 ? 0 : items.Max(i => i.start + i.tween.totalDuration);

	public GoTweenFlow insert(float startTime, AbstractGoTween tween)
	{
		tween.playing = false;
		tween.inCollection = true;
		Go.Remove(tween);
		items.Add((startTime, tween));
		return this;
	}

	internal override void Apply(float time, bool callbacks)
	{
		foreach (var (start, tween) in items.ToArray())
		{
			float local = time - start;
			if (local < 0 && tween.elapsed <= 0) continue;
			local = Math.Max(local, 0);
			if (callbacks && local >= tween.elapsed) tween.SetTime(local);
			else { tween.Apply(Math.Min(local, tween.totalDuration), false); tween.elapsed = local; }
		}
	}
}

/// <summary>Tweens one after another.</summary>
public class GoTweenChain : GoTweenFlow
{
	public GoTweenChain append(AbstractGoTween tween)
	{
		insert(duration, tween);
		return this;
	}
}

/// <summary>Base of the tween demos: holds the demo's tween.</summary>
public class BaseDemoGUI : MonoBehaviour
{
	protected AbstractGoTween _tween;
}
