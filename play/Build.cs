// The start's scene helpers: objects and serialized fields set as the editor would, with blank placeholder art.
using System;
using System.Reflection;
using UnityEngine;

namespace Play
{
	static class Build
	{
		/// <summary>
		/// When active is false the object is switched off right after creation, before it is
		/// parented. SetParent with false keeps the new object's zero local position under the
		/// parent instead of preserving a world position.
		/// </summary>
		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (!active) go.SetActive(false);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>
		/// Sets the local position, not the world position, and returns the object so calls chain,
		/// as in Obj(...).At(0, 0, 10).
		/// </summary>
		public static GameObject At(this GameObject go, float x, float y, float z = 0)
		{
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>Sets a serialized field, public or not, as the inspector does.</summary>
		public static T Set<T>(this T target, string field, object value)
		{
			// Walks from the runtime type up through its base types, because GetField with
			// NonPublic does not return private fields declared on a base class. The most derived
			// declaration of the name wins, and returning target lets several Set calls chain.
			FieldInfo f = null;
			for (var t = target.GetType(); f == null && t != null; t = t.BaseType)
				f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			f.SetValue(target, value);
			return target;
		}

		public static Texture2D Blank(int width, int height)
		{
			var t = new Texture2D(width, height);
			// ConvertAll turns each of the width*height default colors into white, so Blank(16,
			// 16) yields 256 white pixels.
			t.SetPixels(Array.ConvertAll(new Color[width * height], c => Color.white));
			return t;
		}

		/// <summary>
		/// Sprite.Create uses 100 pixels per unit by default, so a rect of width*100 by height*100
		/// pixels gives a sprite of width by height world units. BlankSprite(8, 8) is 8 units
		/// square, with its pivot at the center.
		/// </summary>
		public static UnityEngine.Sprite BlankSprite(float width, float height) => UnityEngine.Sprite.Create(Blank(16, 16), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));

		/// <summary>
		/// One second of mono audio: 44100 samples at 44100 Hz, not streamed.
		/// </summary>
		public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

		public static tk2dTextMesh Text(string name, Transform parent, string text)
		{
			var t = Obj(name, parent).AddComponent<tk2dTextMesh>();
			t.text = text;
			return t;
		}

		public static tk2dSprite Sprite(string name, Transform parent, bool active = true)
		{
			// Passes active on to Obj, so an inactive sprite gets its MeshRenderer and tk2dSprite
			// while its object is switched off.
			var go = Obj(name, parent, active);
			go.AddComponent<MeshRenderer>();
			return go.AddComponent<tk2dSprite>();
		}

		/// <summary>A tappable button that sends method to target.</summary>
		public static GameObject Button(string name, Transform parent, GameObject target, string method, bool stateful = true)
		{
			// Only stateful buttons get a ButtonColorControler, so State() on a button built with
			// stateful false returns null.
			var go = Sprite(name, parent).gameObject;
			var item = go.AddComponent<tk2dUIItem>();
			item.sendMessageTarget = target;
			item.SendMessageOnClickMethodName = method;
			if (stateful) go.AddComponent<ButtonColorControler>();
			return go;
		}

		public static ButtonColorControler State(this GameObject button) => button.GetComponent<ButtonColorControler>();
	}
}
