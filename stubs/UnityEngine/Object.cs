// Stand-in for the Unity engine, not the engine: objects, components and transforms, with only the
// members that the game's scripts and the host (example/) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// There is no == overload, so a destroyed object stays non-null here, while in Unity it
	/// compares equal to null.
	/// </summary>
	public class Object
	{
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate (Object original)
		{
			Transform source = Root (original).transform;
			return Instantiate (original, source.position, source.rotation);
		}

		/// <summary>
		/// Copies the object of original and its children, components field by field; references
		/// into the copied tree are pointed at the copies. Returns the copy of original itself.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (Root (original), map);
			copy.name += "(Clone)";
			foreach (Component c in map.Values.OfType<MonoBehaviour> ())
				for (Type t = c.GetType (); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue (c) as Object, mapped;
						if (value != null && map.TryGetValue (value, out mapped))
							f.SetValue (c, mapped);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map [original];
		}

		static GameObject Root (Object original)
		{
			return original as GameObject ?? ((Component)original).gameObject;
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name) { tag = source.tag, layer = source.layer };
			go.transform.position = source.transform.position;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			map [source] = go;
			map [source.transform] = go.transform;
			// MemberwiseClone copies every field shallowly, private ones too, so a list or array
			// field is shared between the copy and the original; Unity's Instantiate gives the
			// copy arrays of its own.
			foreach (Component c in source.components.Skip (1))
				map [c] = go.Add ((Component)c.MemberwiseClone ());
			foreach (Transform child in source.transform)
				Copy (child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		/// <summary>Removes the object and its children at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			// Destroying a component throws InvalidCastException here, unlike Unity, which removes
			// just that component.
			Engine.destroyed.Add ((GameObject)obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return gameObject.GetComponentsInChildren<T> ();
		}

		public void SendMessage (string methodName)
		{
			gameObject.SendMessage (methodName);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (new Engine.Routine { owner = this, steps = routine });
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal readonly float made = Time.time;
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)Add (new Transform ());
			Engine.objects.Add (this);
		}

		internal Component Add (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			var behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				behaviour.started = false;
				Engine.pending.Add (behaviour);
			}
			return component;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Add (new T ());
		}

		public Component AddComponent (string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (className) ?? a.GetType ("UnityEngine." + className)).First (t => t != null);
			return Add ((Component)Activator.CreateInstance (type));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>This object and its descendants, depth first.</summary>
		internal IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (Transform child in transform)
				foreach (GameObject go in child.gameObject.Tree ())
					yield return go;
		}

		public T[] GetComponentsInChildren<T> ()
		{
			return Tree ().SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }

		public Collider collider { get { return GetComponent<Collider> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		/// <summary>Calls the method on every behaviour of the object; logs an error where none has it.</summary>
		public void SendMessage (string methodName)
		{
			if (!Engine.Send (this, methodName, null))
				Console.Error.WriteLine ("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (go => go.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that no object uses gives an empty array here; Unity throws for a tag not
			// defined in the project.
			return Engine.objects.Where (go => go.tag == tag).ToArray ();
		}

		public static GameObject CreatePrimitive (PrimitiveType type)
		{
			var go = new GameObject (type.ToString ());
			go.AddComponent<MeshRenderer> ();
			// The cube gets a plain Collider and no mesh filter, unlike Unity, which gives it a
			// MeshFilter and a BoxCollider.
			go.AddComponent<Collider> ();
			return go;
		}
	}

	public enum PrimitiveType
	{
		Cube
	}

	/// <summary>Holds world positions: moving a transform moves its children by as much.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		Vector3 _position;
		Transform _parent;
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Setting a position shifts the children only; a parent's localScale and rotation never
		/// change them, unlike Unity, where children scale and turn with their parent.
		/// </summary>
		public Vector3 position {
			get { return _position; }
			set {
				Vector3 delta = value - _position;
				_position = value;
				foreach (Transform child in children)
					child.position += delta;
			}
		}

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null)
					_parent.children.Remove (this);
				_parent = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (child => child.name == name);
		}

		public void Rotate (Vector3 eulerAngles)
		{
			rotation.eulerAngles += eulerAngles;
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}
	}
}
