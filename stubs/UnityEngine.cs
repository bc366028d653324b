// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), not the engine itself: only the members that
// src/ and the start call, with Unity's meanings, and the engine's frame loop and scene loading in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator * (float d, Vector3 a) => a * d;
		public static Vector3 operator / (Vector3 a, float d) => a * (1 / d);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0, 1);
		// Turns the direction by angle and moves the length linearly.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0, 1);
			float la = a.magnitude, lb = b.magnitude;
			float angle = MathF.Acos (Math.Clamp ((a.x * b.x + a.y * b.y + a.z * b.z) / (la * lb), -1, 1));
			float s = MathF.Sin (angle);
			if (!(s > 1e-5f)) return Lerp (a, b, t);
			Vector3 dir = a * (MathF.Sin ((1 - t) * angle) / s / la) + b * (MathF.Sin (t * angle) / s / lb);
			return dir * (la + (lb - la) * t);
		}
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z), t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}
		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
		static Quaternion Axis (float degrees, float x, float y, float z) {
			float s = MathF.Sin (degrees * MathF.PI / 360);
			return new Quaternion (x * s, y * s, z * s, MathF.Cos (degrees * MathF.PI / 360));
		}
		// Degrees, applied Z then X then Y.
		public static Quaternion Euler (float x, float y, float z) => Axis (y, 0, 1, 0) * Axis (x, 1, 0, 0) * Axis (z, 0, 0, 1);
		public static Quaternion Euler (Vector3 euler) => Euler (euler.x, euler.y, euler.z);
		public Vector3 eulerAngles => new Vector3 (Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
			Degrees (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Degrees (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		static float Degrees (float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1, wa = 1 - t, wb = t;
			if (d * sign < 0.9995f) {
				float angle = MathF.Acos (d * sign);
				wa = MathF.Sin ((1 - t) * angle) / MathF.Sin (angle);
				wb = MathF.Sin (t * angle) / MathF.Sin (angle);
			}
			wb *= sign;
			Quaternion q = new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = MathF.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
		// Turns +Z onto forward with Y up; a zero forward gives identity.
		public static Quaternion LookRotation (Vector3 forward) {
			float length = forward.magnitude;
			return length < 1e-6f ? identity : Euler (Degrees (MathF.Asin (-forward.y / length)), Degrees (MathF.Atan2 (forward.x, forward.z)), 0);
		}
	}

	public static class Mathf {
		public static float Abs (float f) => Math.Abs (f);
		public static float MoveTowards (float current, float target, float maxDelta) =>
			Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
	}

	public static class Random {
		static readonly System.Random generator = new System.Random ();
		/// <summary>
		/// Never returns max, since NextDouble is below 1, unlike Unity's float Range, which can
		/// return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public class Object {
		public string name;
		internal virtual bool destroyed => false;
		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;
		public static bool operator != (Object a, Object b) => !(a == b);
		public static GameObject Instantiate (GameObject original) {
			GameObject copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			copy.SetActive (original.activeSelf);
			// Copies only the object's own components, and shallowly. Children are not cloned,
			// unlike Unity's Instantiate, which copies the whole hierarchy.
			foreach (Component c in original.components.Where (c => c != original.transform))
				copy.Attach ((Component)c.MemberwiseClone ());
			return copy;
		}
		/// <summary>
		/// Destroys at once and takes only a GameObject, since a component fails the cast. Unity
		/// also destroys components, and does so after the current Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			((GameObject)obj).dead = true;
			Engine.objects.Remove ((GameObject)obj);
		}
		public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool dead, kept;
		internal List<Component> components = new List<Component> ();
		internal override bool destroyed => dead;
		public GameObject (string name) {
			this.name = name;
			Attach (new Transform ());
			Engine.objects.Add (this);
		}
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		// Adding a RectTransform replaces the Transform, as a UI object's does.
		public T AddComponent<T> () where T : Component => (T)Attach (Activator.CreateInstance<T> ());
		internal Component Attach (Component c) {
			c.gameObject = this;
			if (c is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (c);
			if (c is MonoBehaviour b) {
				// Awake runs only if the object is active now, and it is not run on a later
				// SetActive(true). Start is queued even for an inactive object. In Unity, both
				// wait until the object is first active.
				if (activeSelf) b.Call ("Awake");
				Engine.starting.Add (b);
			}
			return c;
		}
		public void SendMessage (string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) b.Call (methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool destroyed => gameObject.dead;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) => Engine.Step (new Engine.Routine { owner = this, steps = routine });
		internal void Call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (this, m.GetParameters ().Length == 0 ? null : args);
		}
	}

	// World position and rotation follow the parent; setting parent keeps them.
	public class Transform : Component {
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		Transform m_parent;
		public Transform parent {
			get => m_parent;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				m_parent = value;
				position = p;
				rotation = r;
			}
		}
		public Vector3 position {
			get => m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition;
			set => localPosition = m_parent == null ? value : Quaternion.Inverse (m_parent.rotation) * (value - m_parent.position);
		}
		public Quaternion rotation {
			get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse (m_parent.rotation) * value;
		}
		public Vector3 localEulerAngles => localRotation.eulerAngles;
	}
	public class RectTransform : Transform { }

	public enum ForceMode { Impulse }
	public class Rigidbody : Component {
		public bool isKinematic;
		internal Vector3 velocity;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		// Mass 1: an impulse adds to the velocity.
		public void AddForce (Vector3 force, ForceMode mode) => velocity += force;
	}
	public struct ContactPoint { public Vector3 point; }
	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	// The start sets the pointer and whether the left button is held.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool held;
		internal static bool heldLastFrame;
		/// <summary>
		/// The button argument is ignored: every button reads the one held flag, unlike Unity,
		/// where 0, 1 and 2 are separate buttons.
		/// </summary>
		public static bool GetMouseButton (int button) => held;
		public static bool GetMouseButtonDown (int button) => held && !heldLastFrame;
		public static bool GetMouseButtonUp (int button) => !held && heldLastFrame;
	}
	/// <summary>
	/// A fixed 600, unlike Unity, where Screen.height is the real window height. Drag measures its
	/// distances in units of it.
	/// </summary>
	public static class Screen { public static int height = 600; }
	public static class Time { public static float deltaTime; }

	public class AudioClip : Object { public float length; }
	// Each play writes a line naming the clip, in place of the speaker.
	public class AudioSource : Component {
		public AudioClip clip;
		double end;
		public bool isPlaying => Engine.time < end;
		public void Play () {
			end = Engine.time + clip.length;
			Console.WriteLine ("sound " + clip.name);
		}
		public void Stop () => end = 0;
		public void PlayOneShot (AudioClip clip, float volumeScale) => Console.WriteLine ("sound " + clip.name);
	}

	// Kept in memory.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static void SetString (string key, string value) => values[key] = value;
		/// <summary>
		/// A missing key throws here, where Unity's GetString gives "" and GetInt gives 0.
		/// HighScoreManager checks HasKey first.
		/// </summary>
		public static string GetString (string key) => (string)values[key];
		public static void SetInt (string key, int value) => values[key] = value;
		public static int GetInt (string key) => (int)values[key];
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation {
		public float progress;
		public bool isDone, allowSceneActivation = true;
		internal int level;
	}
	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static AsyncOperation LoadLevelAsync (int index) {
			AsyncOperation load = new AsyncOperation { level = index };
			Engine.loading.Add (load);
			return load;
		}
		public static void Quit () => Engine.quit = true;
	}

	public enum RenderMode { ScreenSpaceOverlay }
	public enum TextAnchor { UpperRight }
	public class Canvas : Component { public RenderMode renderMode; }

	// The engine's own part, which the start drives: the live objects, a builder for each scene, the frame loop.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Action[] scenes;
		public static bool quit;
		internal static double time;
		static int frame;
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour> ();
		internal static List<AsyncOperation> loading = new List<AsyncOperation> ();
		static List<Routine> routines = new List<Routine> ();
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeAt;
			public int frame;
		}

		// A new run: no objects, saved values or input.
		public static void Reset () {
			foreach (GameObject g in objects) g.dead = true;
			objects.Clear ();
			starting.Clear ();
			loading.Clear ();
			routines.Clear ();
			PlayerPrefs.values.Clear ();
			quit = Input.held = Input.heldLastFrame = false;
		}
		// Destroys every object not kept by DontDestroyOnLoad and builds scene level.
		public static void Load (int level) {
			foreach (GameObject g in objects.Where (g => !g.kept).ToList ()) Object.Destroy (g);
			Application.loadedLevel = level;
			scenes[level] ();
		}
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			frame++;
			// A scene load allowed in the last frame opens before this one.
			foreach (AsyncOperation load in loading.ToList ()) {
				// Progress grows by a fixed 0.1 a frame whatever the scene, whereas Unity's
				// follows the real loading work.
				load.progress = Math.Min (0.9f, load.progress + 0.1f);
				if (load.progress >= 0.9f && load.allowSceneActivation) {
					loading.Remove (load);
					load.progress = 1;
					load.isDone = true;
					Load (load.level);
				}
			}
			List<MonoBehaviour> starts = starting.ToList ();
			starting.Clear ();
			foreach (MonoBehaviour b in starts.Where (b => b != null)) b.Call ("Start");
			Each ("Update");
			routines.RemoveAll (r => r.owner == null);
			foreach (Routine r in routines.ToList ())
				if (frame > r.frame && time + 1e-4 >= r.resumeAt && !(r.steps.Current is AsyncOperation { isDone: false }))
					Step (r);
			Each ("LateUpdate");
			// Only gravity moves bodies, with no collisions, and it runs after LateUpdate. Unity's
			// physics steps run before Update.
			foreach (GameObject g in objects.Where (g => g.activeSelf).ToList ()) {
				Rigidbody body = g.GetComponent<Rigidbody> ();
				if (body != null && !body.isKinematic) {
					body.velocity += new Vector3 (0, -9.81f, 0) * deltaTime;
					body.position += body.velocity * deltaTime;
				}
			}
			Input.heldLastFrame = Input.held;
		}
		static void Each (string method) {
			foreach (GameObject g in objects.ToList ())
				if (g.activeSelf && !g.dead)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) b.Call (method);
		}
		// Runs a coroutine to its next yield; WaitForSeconds resumes it after that time, null the next frame.
		internal static void Step (Routine r) {
			if (!r.steps.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			if (!routines.Contains (r)) routines.Add (r);
			r.frame = frame;
			r.resumeAt = time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class Slider : Component { public float value; }
	public class Image : Component { }
	public class RawImage : Component { }
}
