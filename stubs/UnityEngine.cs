// A stand-in for the Unity engine, the host that is not rebuilt here: only the UnityEngine members the
// game's scripts call, and Engine, the frame loop that a host program (the example, the tests) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang {
}

namespace Boo.Lang {
}

namespace UnityEngine {
	public class Object {
		public string name;
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add (this);
			AddComponent<Transform> ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Transform transform {
			get { return GetComponent<Transform> (); }
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.GetComponent<Camera> (); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource> (); } }
		public Animation animation { get { return gameObject.GetComponent<Animation> (); } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer> (); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
	}

	public class Camera : Behaviour {
		public Color backgroundColor;
	}

	public class Collider : Component {
		public Vector3 size = new Vector3 (1, 1, 1);
		public bool isTrigger;
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class AnimationState {
		public float speed = 1;
		public float length;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string clip;
		float end;

		public AnimationState this[string name] {
			get { return states[name]; }
		}

		public bool isPlaying {
			get { return Time.time < end; }
		}

		public void AddClip (string name, float length) {
			states[name] = new AnimationState { length = length };
			clip = clip ?? name;
		}

		public void Play () {
			end = Time.time + states[clip].length / states[clip].speed;
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		float end;

		public bool isPlaying {
			get { return Time.time < end; }
		}

		public void Play () {
			end = Time.time + clip.length / pitch;
			// Play also writes a line to standard output, which Unity's AudioSource.Play does not,
			// and no sound is played.
			Console.WriteLine ("~ " + gameObject.name + " chirps (" + clip.name + ")");
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color green { get { return new Color (0, 1, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle {
		public string name;
	}

	public static class GUI {
		public static void Box (Rect position, string text, GUIStyle style) {
			// The rectangle is ignored here and only the text and style are kept for the host to
			// read, while Unity draws the box in that rectangle.
			Engine.screen.Add ((text, style));
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 1024 by 768 screen, where Unity reports the size of the actual window.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Input {
		public static bool GetKey (string name) {
			return Engine.keys.Contains (name);
		}
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// Every frame advances exactly 0.02 seconds, unlike Unity, where deltaTime is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float value {
			// NextDouble never returns 1, while Unity's Random.value can.
			get { return (float)random.NextDouble (); }
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float)Math.Round (f);
		}
	}

	public static class RenderSettings {
		public static Color fogColor;
	}

	public static class Application {
		public static void Quit () {
			Engine.quit = true;
		}

		public static void LoadLevel (string name) {
			Engine.next = name;
		}
	}

	// The host's side: levels by name, the loaded level's objects, the keys held, this frame's GUI boxes.
	public static class Engine {
		public static Dictionary<string, Action> levels = new Dictionary<string, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static HashSet<string> keys = new HashSet<string> ();
		public static List<(string text, GUIStyle style)> screen = new List<(string text, GUIStyle style)> ();
		public static string next;
		public static bool quit;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		public static void LoadLevel (string name) {
			objects.Clear ();
			touching.Clear ();
			levels[name] ();
			Send ("Main");
			Send ("Start");
		}

		// Runs the frames of that many seconds of game time, at least one, with those keys held.
		public static void Run (float seconds, params string[] held) {
			keys.UnionWith (held);
			for (int i = 0; !quit && (i == 0 || i < Math.Round (seconds / Time.deltaTime)); i++) {
				Frame ();
			}
			keys.ExceptWith (held);
		}

		public static void Frame () {
			Send ("Update");
			Collider[] colliders = objects.SelectMany (o => o.components.OfType<Collider> ()).ToArray ();
			foreach (Collider t in colliders.Where (c => c.isTrigger)) {
				foreach (Collider c in colliders.Where (c => c.gameObject != t.gameObject)) {
					bool overlap = Overlap (t, c);
					if (overlap && touching.Add ((t, c))) {
						Send (t.gameObject, "OnTriggerEnter", c);
					} else if (!overlap && touching.Remove ((t, c))) {
						Send (t.gameObject, "OnTriggerExit", c);
					}
				}
			}
			screen.Clear ();
			Send ("OnGUI");
			Time.time += Time.deltaTime;
			string level = next;
			next = null;
			if (level != null) {
				LoadLevel (level);
			}
		}

		static bool Overlap (Collider a, Collider b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs (p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs (p.y - q.y) * 2 < a.size.y + b.size.y && Math.Abs (p.z - q.z) * 2 < a.size.z + b.size.z;
		}

		static void Send (string message) {
			foreach (GameObject o in objects.ToArray ()) {
				Send (o, message);
			}
		}

		// Calls the message by name on each enabled script of the object, as Unity does.
		static void Send (GameObject o, string message, params object[] args) {
			foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour> ().Where (s => s.enabled).ToArray ()) {
				MethodInfo m = s.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) {
					m.Invoke (s, args);
				}
			}
		}
	}
}
