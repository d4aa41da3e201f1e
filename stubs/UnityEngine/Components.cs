// Stand-in for the Unity engine's rendering, animation, audio and GUI, not the engine: nothing is
// rendered or played; art is a blank one-unit square, and what would be drawn or played is recorded
// for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;

		/// <summary>A blank one-unit square: centred on the object, of size |localScale|.</summary>
		public Bounds bounds {
			get {
				Vector3 s = transform.localScale;
				return new Bounds (transform.position, new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), Mathf.Abs (s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		/// <summary>The camera of the object tagged "MainCamera".</summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ();
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	/// <summary>Records the parameters set on it; no clip plays.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetTrigger (string name) { parameters [name] = true; }

		public void ResetTrigger (string name) { parameters [name] = false; }

		public void SetBool (string name, bool value) { parameters [name] = value; }

		public void SetFloat (string name, float value) { parameters [name] = value; }

		/// <summary>A bool, or whether a trigger is set.</summary>
		public bool GetBool (string name)
		{
			object value;
			return parameters.TryGetValue (name, out value) && (bool)value;
		}

		public float GetFloat (string name)
		{
			object value;
			return parameters.TryGetValue (name, out value) ? (float)value : 0;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		/// <summary>Whether Play was called.</summary>
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component
	{
		public float duration;

		/// <summary>Alive for duration seconds of game time from when its object was made.</summary>
		public bool IsAlive ()
		{
			return Time.time - gameObject.made < duration;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Texture : Object
	{
	}

	/// <summary>Nothing is rendered: pixels set on it go nowhere.</summary>
	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
		}

		public void SetPixel (int x, int y, Color color)
		{
		}

		public void Apply ()
		{
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState ();
	}

	public class GUIContent
	{
		public static GUIContent none = new GUIContent ();
	}

	public enum EventType
	{
		Repaint
	}

	/// <summary>The GUI event of the OnGUI call: the stand-in calls OnGUI once a frame, as its repaint.</summary>
	public class Event
	{
		public static Event current = new Event ();
		public EventType type = EventType.Repaint;
	}

	/// <summary>Records what is drawn in Engine.drawn; a button is pressed by the host's click inside it.</summary>
	public static class GUI
	{
		public static Color color = new Color (1, 1, 1, 1);
		public static int depth;

		public static bool Button (Rect position, GUIContent content, GUIStyle style)
		{
			return Engine.click.HasValue && position.Contains (Engine.click.Value);
		}

		public static void Label (Rect position, string text, GUIStyle style)
		{
			Engine.drawn.Add ((position, text));
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			Engine.drawn.Add ((position, image == null ? null : image.name));
		}

		public static void Box (Rect position, GUIContent content, GUIStyle style)
		{
			Engine.drawn.Add ((position, null));
		}
	}

	/// <summary>Records the cubes drawn in Engine.gizmos; only the editor calls OnDrawGizmos.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size)
		{
			Engine.gizmos.Add ((center, size, color));
		}
	}
}
