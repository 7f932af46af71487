// Stand-in for the 2D Toolkit plug-in: sprites (blank art), text meshes, the sprite animator, UI items, layouts and the snap scroll area.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	/// <summary>A unit square: the art is blank.</summary>
	public Bounds GetBounds() => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] Color _color = Color.white;
	[SerializeField] int _spriteId;
	[SerializeField] int _sortingOrder;

	public Vector3 scale { get => _scale; set => _scale = value; }
	public Color color { get => _color; set => _color = value; }
	public int spriteId { get => _spriteId; set => SetSprite(value); }
	public int SortingOrder { get => _sortingOrder; set => _sortingOrder = value; }
	public tk2dSpriteDefinition CurrentSprite => new tk2dSpriteDefinition();

	public void SetSprite(int newSpriteId) => _spriteId = newSpriteId;
	/// <summary>Blank art has no named sprites.</summary>
	public bool SetSprite(string spriteName)
	{
		_spriteId = -1;
		return true;
	}
	/// <summary>The sprite's unit square times its scale.</summary>
	public Bounds GetBounds() => new Bounds(Vector3.zero, new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), 0));
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(100, 100);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void Commit() { }
	public void ForceBuild() { }
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public string name;
	public float length = 1;
}

/// <summary>A library of blank clips.</summary>
[Serializable]
public class tk2dSpriteAnimation
{
	public tk2dSpriteAnimationClip[] clips =
	{
		new tk2dSpriteAnimationClip { name = "idle", length = 1 },
		new tk2dSpriteAnimationClip { name = "blink", length = 0.5f },
		new tk2dSpriteAnimationClip { name = "wave", length = 2 }
	};
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library = new tk2dSpriteAnimation();
	tk2dSpriteAnimationClip current;
	float time;
	bool paused;

	/// <summary>True while a clip is current, paused or not.</summary>
	public bool Playing => current != null;
	public void Play() => Play(current ?? (Library != null && Library.clips.Length > 0 ? Library.clips[0] : null));
	public void Play(tk2dSpriteAnimationClip clip)
	{
		current = clip;
		time = 0;
		paused = false;
	}
	public void Pause() => paused = true;
	public void Resume() => paused = false;
	public void Stop() { current = null; paused = false; }

	void Update()
	{
		if (!Playing || paused) return;
		time += Time.deltaTime;
		if (time >= current.length) current = null;
	}
}

/// <summary>A tappable UI item: a tap raises OnClick and sends its message to the target.</summary>
public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	public event Action OnClick;

	/// <summary>A tap from the start; a disabled item, an inactive object or a disabled collider ignores it.</summary>
	public bool Tap()
	{
		var box = GetComponent<Collider>();
		if (!enabled || !gameObject.activeInHierarchy || box != null && !box.enabled) return false;
		OnClick?.Invoke();
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public class tk2dUIMask : MonoBehaviour { }

public class tk2dUILayout : MonoBehaviour { }

public class tk2dUILayoutItem
{
	public bool fixedSize;
	public static tk2dUILayoutItem FixedSizeLayoutItem() => new tk2dUILayoutItem { fixedSize = true };
}

public class tk2dUILayoutContainerSizer : tk2dUILayout
{
	public readonly List<tk2dUILayout> layouts = new List<tk2dUILayout>();
	public void AddLayout(tk2dUILayout layout, tk2dUILayoutItem item) => layouts.Add(layout);
}

/// <summary>Snaps to one item of its content; a swipe moves the snapped item and sends OnSnapUpdate.</summary>
public class tk2dUISnapScrollableArea : MonoBehaviour
{
	public Transform contentContainer;
	public float itemLength = 10;
	public float ContentLength;
	public int snappedUILayoutItemIndex;

	int Count => contentContainer == null ? 0 : contentContainer.childCount;
	public float MeasureContentLength() => Count * itemLength;
	public void GoToUILayoutItemIndex(int index)
	{
		snappedUILayoutItemIndex = Mathf.Clamp(index, 0, Mathf.Max(Count - 1, 0));
		if (contentContainer != null) contentContainer.localPosition = new Vector3(-snappedUILayoutItemIndex * itemLength, 0, 0);
	}
	/// <summary>A swipe of the start: n items on (negative: back).</summary>
	public void Swipe(int n)
	{
		GoToUILayoutItemIndex(snappedUILayoutItemIndex + n);
		SendMessage("OnSnapUpdate", SendMessageOptions.DontRequireReceiver);
	}
}
