// Stand-in for the engine's plain 2D physics: bodies, colliders by bounds, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Moves each 2D body by Euler steps under gravity, force and drag, and stops it only against
	/// the ground tests. Overlaps of the colliders' axis-aligned bounds become trigger and
	/// collision messages.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1, drag;
		[NonSerialized] Vector2 force;

		/// <summary>A force on a body of unit mass, applied at the next physics step.</summary>
		public void AddForce(Vector2 f) => force += f;

		/// <summary>
		/// Bodies never push on each other or on other colliders, as the engine's solver would;
		/// only the ground tests stop a fall.
		/// </summary>
		internal void Integrate(float dt)
		{
			velocity += (Physics2D.gravity * gravityScale + force) * dt;
			velocity *= 1f / (1f + drag * dt);
			force = Vector2.zero;
			var before = transform.position;
			transform.position = before + (Vector3)(velocity * dt);
			foreach (var c in Physics2D.Attached(this))
			{
				if (c.isTrigger) continue;
				var b = c.bounds;
				if (Physics2D.grounds.Any(solid => solid(new Vector2(b.center.x, b.min.y))))
				{
					transform.position = new Vector3(transform.position.x, Mathf.Max(before.y, transform.position.y), transform.position.z);
					if (velocity.y < 0) velocity.y = 0;
					break;
				}
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var rb = t.gameObject.GetComponent<Rigidbody2D>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		public virtual Bounds bounds => Corners(new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f));
		protected Bounds Corners(params Vector2[] points)
		{
			var b = new Bounds(transform.TransformPoint(points[0]), Vector3.zero);
			foreach (var p in points) b.Encapsulate(transform.TransformPoint(p));
			b.Encapsulate(transform.TransformPoint(new Vector2(points.Min(p => p.x), points.Max(p => p.y))));
			b.Encapsulate(transform.TransformPoint(new Vector2(points.Max(p => p.x), points.Min(p => p.y))));
			var c = b.center; c.z = 0; b.center = c;
			return b;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds => Corners(size * -0.5f, size * 0.5f);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public override Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
				var c = transform.position; c.z = 0;
				return new Bounds(c, new Vector3(r * 2, r * 2, 0));
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		[SerializeField] Vector2[] shape = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		/// <summary>Gives and takes copies, as the engine does.</summary>
		public Vector2[] points { get => (Vector2[])shape.Clone(); set => shape = (Vector2[])value.Clone(); }
		public override Bounds bounds => Corners(shape);
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
	public class AnchoredJoint2D : Joint2D { }

	public class Collision2D
	{
		public Collider2D collider;
		public Vector2 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		/// <summary>Ground tests of terrain stand-ins: is this world point solid?</summary>
		public static readonly List<Func<Vector2, bool>> grounds = new List<Func<Vector2, bool>>();
		static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		internal static IEnumerable<Collider2D> Attached(Rigidbody2D body) =>
			body.gameObject.GetComponentsInChildren<Collider2D>().Where(c => c.enabled && c.attachedRigidbody == body);

		/// <summary>
		/// Solid contacts only get OnCollisionEnter2D here; the engine's OnCollisionStay2D and
		/// OnCollisionExit2D never come from this step.
		/// </summary>
		internal static void Step(float dt)
		{
			var bodies = Engine.Components(typeof(Rigidbody2D)).Cast<Rigidbody2D>().ToList();
			foreach (var b in bodies) b.Integrate(dt);
			var all = Engine.Components(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled).ToList();
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			foreach (var body in bodies)
				foreach (var a in Attached(body))
				{
					var ab = a.bounds;
					foreach (var o in all)
					{
						if (o.attachedRigidbody == body || !ab.Intersects(o.bounds)) continue;
						var key = a.GetInstanceID() < o.GetInstanceID() ? (a, o) : (o, a);
						now[key] = a.isTrigger || o.isTrigger;
					}
				}
			var before = contacts;
			contacts = now;
			foreach (var pair in now)
			{
				var (a, b) = pair.Key;
				if (!a.enabled || !b.enabled) continue;
				bool known = before.ContainsKey(pair.Key);
				if (pair.Value) Both(a, b, known ? "OnTriggerStay2D" : "OnTriggerEnter2D");
				else if (!known)
				{
					Vector2 va = a.attachedRigidbody?.velocity ?? Vector2.zero, vb = b.attachedRigidbody?.velocity ?? Vector2.zero;
					Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, relativeVelocity = vb - va });
					Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, relativeVelocity = va - vb });
				}
			}
			foreach (var pair in before)
				if (pair.Value && !now.ContainsKey(pair.Key)) Both(pair.Key.Item1, pair.Key.Item2, "OnTriggerExit2D");
		}

		static void Both(Collider2D a, Collider2D b, string message)
		{
			Send(a, message, b);
			Send(b, message, a);
		}

		static void Send(Collider2D to, string message, object value)
		{
			if (to.destroyed || !to.gameObject.live) return;
			Engine.Message(to.gameObject, message, value);
			var body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject && body.gameObject.live) Engine.Message(body.gameObject, message, value);
		}
	}
}
