// Stand-in for the Unity engine's 2D physics, not the engine: gravity and forces, axis-aligned boxes
// that stop bodies, trigger messages, line casts and layers, as shared/DESIGN.md lays out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;

		public void AddForce (Vector2 force)
		{
			velocity += force / mass * Time.fixedDeltaTime;
		}

		public void AddTorque (float torque)
		{
			angularVelocity += torque / mass * Time.fixedDeltaTime;
		}
	}

	public class PhysicsMaterial2D : Object
	{
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;

		/// <summary>The body on this object or the nearest parent.</summary>
		public Rigidbody2D attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody2D != null)
						return t.rigidbody2D;
				return null;
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		/// <summary>The world box: position + center, size x |scale|.</summary>
		internal Rect box {
			get {
				float width = size.x * Mathf.Abs (transform.localScale.x), height = size.y * Mathf.Abs (transform.localScale.y);
				return new Rect (transform.position.x + center.x - width / 2, transform.position.y + center.y - height / 2, width, height);
			}
		}
	}

	/// <summary>The 3D collider of a primitive; no 3D physics runs.</summary>
	public class Collider : Behaviour
	{
	}

	public struct LayerMask
	{
		internal static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer (string layerName)
		{
			return names.IndexOf (layerName);
		}
	}

	public static class Physics2D
	{
		const float gravity = 9.81f;
		// Overlap a solid box must exceed to stop a body, so that a body resting on a box does not stick to its side.
		const float contactSlop = 1e-4f;
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)> ();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)> ();

		public static void IgnoreLayerCollision (int layer1, int layer2)
		{
			ignored.Add ((Math.Min (layer1, layer2), Math.Max (layer1, layer2)));
		}

		static bool Ignored (Collider2D a, Collider2D b)
		{
			return ignored.Contains ((Math.Min (a.gameObject.layer, b.gameObject.layer), Math.Max (a.gameObject.layer, b.gameObject.layer)));
		}

		internal static void Reset ()
		{
			ignored.Clear ();
			touching.Clear ();
		}

		static List<BoxCollider2D> Boxes ()
		{
			return Engine.objects.SelectMany (go => go.components.OfType<BoxCollider2D> ()).Where (c => c.enabled).ToList ();
		}

		static bool Overlap (Rect a, Rect b, float slop)
		{
			return a.xMin < b.xMax - slop && b.xMin < a.xMax - slop && a.yMin < b.yMax - slop && b.yMin < a.yMax - slop;
		}

		/// <summary>Whether the segment crosses an enabled collider on a layer in the mask.</summary>
		public static bool Linecast (Vector2 start, Vector2 end, int layerMask)
		{
			Vector2 d = end - start;
			foreach (BoxCollider2D c in Boxes ()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				Rect r = c.box;
				float enter = 0, exit = 1;
				if (Clip (d.x, r.xMin - start.x, r.xMax - start.x, ref enter, ref exit) && Clip (d.y, r.yMin - start.y, r.yMax - start.y, ref enter, ref exit))
					return true;
			}
			return false;
		}

		static bool Clip (float d, float low, float high, ref float enter, ref float exit)
		{
			if (d == 0)
				return low <= 0 && high >= 0;
			float a = Math.Min (low / d, high / d), b = Math.Max (low / d, high / d);
			enter = Math.Max (enter, a);
			exit = Math.Min (exit, b);
			return enter <= exit;
		}

		/// <summary>One physics step: bodies fall and move, solid boxes stop them, then trigger messages.</summary>
		internal static void Step ()
		{
			float dt = Time.fixedDeltaTime;
			List<BoxCollider2D> boxes = Boxes ();
			List<BoxCollider2D> solids = boxes.Where (c => !c.isTrigger && c.attachedRigidbody == null).ToList ();
			foreach (Rigidbody2D body in Engine.objects.SelectMany (go => go.components.OfType<Rigidbody2D> ()).Where (b => !b.isKinematic).ToList ()) {
				body.velocity.y -= gravity * body.gravityScale * dt;
				body.transform.Rotate (Vector3.forward * body.angularVelocity * dt);
				BoxCollider2D own = body.GetComponent<BoxCollider2D> ();
				bool solid = own != null && own.enabled && !own.isTrigger;
				// Moves along x, then along y, each time pushing the box back out of what it entered.
				for (int axis = 0; axis < 2; axis++) {
					float move = (axis == 0 ? body.velocity.x : body.velocity.y) * dt;
					body.transform.position += axis == 0 ? new Vector3 (move, 0) : new Vector3 (0, move);
					if (!solid || move == 0)
						continue;
					foreach (BoxCollider2D s in solids) {
						Rect a = own.box, b = s.box;
						if (Ignored (own, s) || !Overlap (a, b, contactSlop))
							continue;
						if (axis == 0) {
							body.transform.position += new Vector3 (move > 0 ? b.xMin - a.xMax : b.xMax - a.xMin, 0);
							body.velocity.x = 0;
						} else {
							body.transform.position += new Vector3 (0, move > 0 ? b.yMin - a.yMax : b.yMax - a.yMin);
							body.velocity.y = 0;
						}
					}
				}
			}
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes [i], b = boxes [j];
					if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody != null || b.attachedRigidbody != null) && !Ignored (a, b) && Overlap (a.box, b.box, 0))
						now.Add ((a, b));
				}
			foreach (var pair in now)
				Report (pair, touching.Contains (pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in touching)
				if (!now.Contains (pair) && Engine.objects.Contains (pair.Item1.gameObject) && Engine.objects.Contains (pair.Item2.gameObject))
					Report (pair, "OnTriggerExit2D");
			touching = now;
		}

		static void Report ((BoxCollider2D a, BoxCollider2D b) pair, string message)
		{
			Engine.Send (pair.a.gameObject, message, pair.b);
			Engine.Send (pair.b.gameObject, message, pair.a);
		}
	}
}
