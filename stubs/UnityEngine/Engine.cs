// Stand-in for the Unity engine, not the engine: the frame loop, messages, coroutines and scene
// loading, and the host's side of it (Engine is not Unity API: the host builds scenes, feeds input
// and reads what was drawn through it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> pending = new List<MonoBehaviour> ();
		internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static string levelToLoad;
		internal static Vector2? click;

		/// <summary>The scene built last.</summary>
		public static string loadedLevel { get; private set; }

		/// <summary>Set by Application.Quit.</summary>
		public static bool quit { get; internal set; }

		/// <summary>What OnGUI drew in the last frame: labels with their text, textures with their name, boxes with none.</summary>
		public static readonly List<(Rect rect, string text)> drawn = new List<(Rect, string)> ();

		public static readonly List<(Vector3 center, Vector3 size, Color color)> gizmos = new List<(Vector3, Vector3, Color)> ();

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
		}

		/// <summary>Clears everything and builds the scene, as a fresh start of the game at that scene.</summary>
		public static void Start (string scene)
		{
			destroyed.Clear ();
			drawn.Clear ();
			gizmos.Clear ();
			Physics2D.Reset ();
			Input.held.Clear ();
			Input.down.Clear ();
			Input.axes.Clear ();
			Time.frameCount = 0;
			quit = false;
			levelToLoad = null;
			Build (scene);
		}

		static void Build (string scene)
		{
			objects.Clear ();
			pending.Clear ();
			routines.Clear ();
			loadedLevel = scene;
			scenes [scene] ();
		}

		/// <summary>Takes the object and its children out of the scene: a prefab asset, only copied by Instantiate.</summary>
		public static GameObject Prefab (GameObject go)
		{
			foreach (GameObject part in go.Tree ())
				objects.Remove (part);
			return go;
		}

		/// <summary>Names a layer of the project's own; returns its number.</summary>
		public static int AddLayer (string name)
		{
			if (LayerMask.NameToLayer (name) < 0)
				LayerMask.names.Add (name);
			return LayerMask.NameToLayer (name);
		}

		public static void Press (string button)
		{
			if (Input.held.Add (button))
				Input.down.Add (button);
		}

		public static void Release (string button)
		{
			Input.held.Remove (button);
		}

		public static void SetAxis (string axis, float value)
		{
			Input.axes [axis] = value;
		}

		/// <summary>A click at this screen point during the next frame.</summary>
		public static void Click (float x, float y)
		{
			click = new Vector2 (x, y);
		}

		/// <summary>Plays one frame.</summary>
		public static void Frame ()
		{
			List<MonoBehaviour> awaking = pending.Where (b => objects.Contains (b.gameObject)).ToList ();
			pending.Clear ();
			foreach (MonoBehaviour b in awaking)
				Call (b, "Awake", null);
			foreach (MonoBehaviour b in awaking) {
				Call (b, "Start", null);
				b.started = true;
			}
			foreach (MonoBehaviour b in Live ())
				Call (b, "FixedUpdate", null);
			Physics2D.Step ();
			foreach (MonoBehaviour b in Live ())
				Call (b, "Update", null);
			foreach (Routine r in routines.ToList ())
				if (Time.time >= r.due - 1e-4f)
					Resume (r);
			drawn.Clear ();
			foreach (MonoBehaviour b in Live ())
				Call (b, "OnGUI", null);
			foreach (GameObject go in destroyed) {
				go.transform.parent = null;
				foreach (GameObject part in go.Tree ())
					objects.Remove (part);
			}
			destroyed.Clear ();
			routines.RemoveAll (r => !objects.Contains (r.owner.gameObject));
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Build (level);
			}
			Time.frameCount++;
			Input.down.Clear ();
			click = null;
		}

		static List<MonoBehaviour> Live ()
		{
			return objects.ToList ().SelectMany (go => go.components.OfType<MonoBehaviour> ()).Where (b => b.started && b.enabled).ToList ();
		}

		internal static void Resume (Routine r)
		{
			routines.Remove (r);
			if (!r.steps.MoveNext ())
				return;
			var wait = r.steps.Current as WaitForSeconds;
			r.due = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
			routines.Add (r);
		}

		/// <summary>Calls the message on every behaviour of the object; false where none has it.</summary>
		internal static bool Send (GameObject go, string name, object arg)
		{
			bool found = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
				found |= Call (b, name, arg);
			return found;
		}

		/// <summary>Finds the message by name, public or private, with 0 or 1 argument, as the engine does.</summary>
		static bool Call (MonoBehaviour b, string name, object arg)
		{
			MethodInfo m;
			if (!methods.TryGetValue ((b.GetType (), name), out m)) {
				for (Type t = b.GetType (); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods [(b.GetType (), name)] = m;
			}
			if (m == null)
				return false;
			m.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { arg });
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		/// <summary>At the end of the frame, every object of the scene is destroyed and the named scene is built.</summary>
		public static void LoadLevel (string name)
		{
			Engine.levelToLoad = name;
		}

		public static void Quit ()
		{
			Engine.quit = true;
		}
	}

	public static class Time
	{
		internal static int frameCount;

		public static float time { get { return frameCount * fixedDeltaTime; } }

		public static float deltaTime { get { return fixedDeltaTime; } }

		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string> (), down = new HashSet<string> ();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetButton (string buttonName)
		{
			return held.Contains (buttonName);
		}

		public static bool GetButtonDown (string buttonName)
		{
			return down.Contains (buttonName);
		}

		public static float GetAxisRaw (string axisName)
		{
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }

		public static int height { get { return 768; } }

		public static bool showCursor { get; set; } = true;
	}

	public static class Debug
	{
#if DEBUG
		public static bool isDebugBuild { get { return true; } }
#else
		public static bool isDebugBuild { get { return false; } }
#endif
	}
}
