// Stand-in for the Unity engine's built-in components and services (camera, renderer, physics,
// audio, GUI, input, screen, time, scenes, saved preferences, the log), with only the members
// that the game's scripts call. Nothing is drawn or heard: renderer, sound and device classes
// only hold their state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = Engine.Scene ().Find (g => g.tag == "MainCamera" && g.GetComponent<Camera> () != null);
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		public int pixelWidth {
			get { return Screen.width; }
		}

		public int pixelHeight {
			get { return Screen.height; }
		}

		// An orthographic view centred on the camera, looking along +z.
		public Vector3 ViewportToWorldPoint (Vector3 position) {
			Vector3 p = transform.position;
			float halfHeight = orthographicSize;
			float halfWidth = halfHeight * pixelWidth / pixelHeight;
			return new Vector3 (p.x + (position.x - 0.5f) * 2 * halfWidth, p.y + (position.y - 0.5f) * 2 * halfHeight, p.z + position.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return ViewportToWorldPoint (new Vector3 (position.x / pixelWidth, position.y / pixelHeight, position.z));
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;

		public Material (string name) {
			this.name = name;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		internal bool sleeping;

		public void AddForce (Vector3 force) {
			// Unlike Unity, which wakes a sleeping body when a force is added, this leaves it
			// asleep, so Engine's step still does not move it.
			velocity += force * (Time.deltaTime / mass);
		}

		public void AddRelativeForce (float x, float y, float z) {
			AddForce (transform.rotation * new Vector3 (x, y, z));
		}

		public void Sleep () {
			sleeping = true;
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		public void WakeUp () {
			sleeping = false;
		}

		public bool IsSleeping () {
			return sleeping;
		}
	}

	// A box of the given size around its object's position.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3 (1, 1, 1);

		public Bounds bounds {
			get { return new Bounds (transform.position, size); }
		}
	}

	public class Collision {
		public GameObject gameObject;

		internal Collision (Collider other) {
			gameObject = other.gameObject;
		}
	}

	public static class Physics {
		internal static HashSet<long> ignoredPairs = new HashSet<long> ();
		internal static HashSet<long> ignoredLayers = new HashSet<long> ();

		public static void IgnoreCollision (Collider collider1, Collider collider2) {
			ignoredPairs.Add (Engine.Pair (collider1.id, collider2.id));
		}

		public static void IgnoreLayerCollision (int layer1, int layer2) {
			ignoredLayers.Add (Engine.Pair (layer1, layer2));
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool playOnAwake = true;
		bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}

		/// <summary>
		/// Empty here; Unity plays the clip from a temporary object at the position.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
		}
	}

	public class ParticleSystem : Component {
		bool playing;

		public bool isPlaying {
			get { return playing; }
		}

		public void Play (bool withChildren) {
			playing = true;
		}

		public void Stop (bool withChildren) {
			playing = false;
		}
	}

	public class Font : Object {
		public Material material = new Material ("Font Material");
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Font font = new Font ();

		public Material material {
			get { return font.material; }
		}
	}

	public class GUITexture : Behaviour {
	}

	public class Texture2D : Object {
	}

	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored; in Unity the attribute makes the editor add the required component
		/// to the object.
		/// </summary>
		public RequireComponent (Type requiredComponent) {
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }

		public static float realtimeSinceStartup {
			// Game time here; Unity's counts real seconds since start, whatever the frame rate or
			// time scale.
			get { return time; }
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public struct Touch {
		public Vector2 position;
	}

	// The device's state is set by the host through Engine.
	public static class Input {
		public static bool multiTouchEnabled;

		public static int touchCount {
			get { return Engine.Touches.Count; }
		}

		public static Touch GetTouch (int index) {
			return Engine.Touches [index];
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && touchCount > 0;
		}

		public static bool GetKey (KeyCode key) {
			return Engine.Keys.Contains (key);
		}

		public static Vector3 acceleration {
			get { return Engine.Acceleration; }
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed writable numbers here, 960 by 540 unless the host sets them; Unity's are read-only
		/// and come from the real window.
		/// </summary>
		public static int width = 960;
		public static int height = 540;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Handheld {
		public static void Vibrate () {
		}
	}

	public static class Application {
		public static void LoadLevel (int index) {
			Engine.RequestLoad (index);
		}

		public static void LoadLevel (string name) {
			Engine.RequestLoad (name);
		}

		public static void Quit () {
			// Only raises a flag for the host to act on; Unity closes the player.
			Engine.QuitRequested = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogWarning (object message) {
			Console.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}
	}

	// Integers kept in a text file, one "key=value" a line, written at every change so that a
	// later run reads them. FilePath defaults to $PLAYERPREFS, else a file in the user's data.
	public static class PlayerPrefs {
		static string path;
		static Dictionary<string, int> values;

		public static string FilePath {
			get {
				return path ?? Environment.GetEnvironmentVariable ("PLAYERPREFS")
					?? System.IO.Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "space-shooter", "PlayerPrefs.txt");
			}
			set {
				path = value;
				values = null;
			}
		}

		static Dictionary<string, int> Values () {
			if (values == null) {
				values = new Dictionary<string, int> ();
				if (File.Exists (FilePath)) {
					foreach (string line in File.ReadAllLines (FilePath)) {
						int cut = line.LastIndexOf ('=');
						if (cut > 0 && int.TryParse (line.Substring (cut + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v)) {
							values [line.Substring (0, cut)] = v;
						}
					}
				}
			}
			return values;
		}

		public static int GetInt (string key) {
			return Values ().TryGetValue (key, out int v) ? v : 0;
		}

		public static void SetInt (string key, int value) {
			Values () [key] = value;
			string dir = System.IO.Path.GetDirectoryName (System.IO.Path.GetFullPath (FilePath));
			Directory.CreateDirectory (dir);
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values) {
				lines.Add (pair.Key + "=" + pair.Value.ToString (CultureInfo.InvariantCulture));
			}
			File.WriteAllLines (FilePath, lines);
		}
	}
}
