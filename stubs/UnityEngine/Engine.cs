// Stand-in for the Unity engine's own loop, which no script holds. Each frame (1/60 s): service
// answers queued for it, Start for scripts not yet started, FixedUpdate and a physics step,
// Update, coroutines, Invoke timers, OnGUI; then Destroy and a scene load take effect. Disabled
// scripts and inactive objects get no calls; a script's exception is logged and the frame goes
// on. Scenes are built by the builders that the host registers, by name and build index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float FrameTime = 1f / 60f;

		public static string SceneName;
		public static bool QuitRequested;
		public static List<Touch> Touches = new List<Touch> ();
		public static HashSet<KeyCode> Keys = new HashSet<KeyCode> ();
		public static Vector3 Acceleration;

		internal static bool building;
		static long frame;
		static List<GameObject> objects = new List<GameObject> ();
		static List<Object> doomed = new List<Object> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Action> later = new List<Action> ();
		static HashSet<long> contacts = new HashSet<long> ();
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static Dictionary<int, string> buildIndexes = new Dictionary<int, string> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static HashSet<string> reported = new HashSet<string> ();
		static object pendingLoad;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public double wake;
			public long frame;
		}

		public static void RegisterScene (string name, int buildIndex, Action build) {
			builders [name] = build;
			if (buildIndex >= 0) {
				buildIndexes [buildIndex] = name;
			}
		}

		// Makes an object built by a scene builder a prefab: kept outside the scene until copied.
		public static GameObject Prefab (GameObject root) {
			foreach (GameObject g in Tree (root)) {
				g.inScene = false;
				objects.Remove (g);
			}
			return root;
		}

		// Every object of the scene, active or not; for the host's look at the screen.
		public static List<GameObject> AllObjects () {
			return new List<GameObject> (objects);
		}

		internal static List<GameObject> Scene () {
			return objects.FindAll (g => g.activeInHierarchy);
		}

		internal static void Register (GameObject g) {
			g.inScene = true;
			objects.Add (g);
		}

		internal static List<GameObject> Tree (GameObject root) {
			List<GameObject> all = new List<GameObject> { root };
			foreach (Transform child in root.transform.children) {
				all.AddRange (Tree (child.gameObject));
			}
			return all;
		}

		internal static long Pair (int a, int b) {
			return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
		}

		// Sounds set to play on awake start before any script's Awake, then each script wakes once.
		internal static void Wake (List<GameObject> set) {
			List<GameObject> awake = set.FindAll (g => g.inScene && g.activeInHierarchy);
			foreach (GameObject g in awake) {
				foreach (AudioSource a in g.components.OfType<AudioSource> ().ToList ()) {
					if (a.playOnAwake) {
						a.Play ();
					}
				}
			}
			foreach (GameObject g in awake) {
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
					if (!b.awoken) {
						b.awoken = true;
						Call (b, "Awake");
					}
				}
			}
		}

		public static void LoadScene (object scene) {
			string name = scene is int index ? (buildIndexes.TryGetValue (index, out string n) ? n : null) : (string)scene;
			if (name == null || !builders.ContainsKey (name)) {
				Debug.LogError ("Scene '" + scene + "' couldn't be loaded: it is not in the build.");
				return;
			}
			foreach (GameObject g in objects.ToArray ()) {
				if (g.transform.parent == null && !g.kept) {
					Kill (g);
				}
			}
			SceneName = name;
			int first = objects.Count;
			building = true;
			try {
				builders [name] ();
			} finally {
				building = false;
			}
			Wake (objects.GetRange (first, objects.Count - first));
		}

		internal static void RequestLoad (object scene) {
			pendingLoad = scene;
		}

		internal static Object Clone (Object original, Vector3? position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			copy.name = source.name + "(Clone)";
			if (position != null) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation;
			}
			// References inside the copy point at the copy's own parts.
			foreach (Object o in map.Values) {
				for (Type t = o.GetType (); o is Component && t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (o) is Object value && map.TryGetValue (value, out Object own)) {
							f.SetValue (o, own);
						}
					}
				}
			}
			List<GameObject> all = Tree (copy);
			foreach (GameObject g in all) {
				Register (g);
			}
			if (!building) {
				Wake (all);
			}
			return original is Component ? map [original] : copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject (source.name, false);
			g.tag = source.tag;
			g.layer = source.layer;
			g.activeSelf = source.activeSelf;
			map [source] = g;
			map [source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			if (parent != null) {
				g.transform.parent = parent;
				g.transform.localPosition = source.transform.localPosition;
				g.transform.localRotation = source.transform.localRotation;
			}
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component k = (Component)c.Copy ();
					k.gameObject = g;
					if (k is MonoBehaviour b) {
						b.awoken = b.started = false;
					}
					g.components.Add (k);
					map [c] = k;
				}
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, g.transform, map);
			}
			return g;
		}

		internal static void Destroy (Object obj) {
			if (!Object.Dead (obj)) {
				doomed.Add (obj);
			}
		}

		static void Kill (Object o) {
			if (o.destroyed) {
				return;
			}
			if (o is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray ()) {
					Kill (child.gameObject);
				}
				if (g.transform.parent != null) {
					g.transform.parent.children.Remove (g.transform);
				}
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
				objects.Remove (g);
				g.inScene = false;
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
		}

		static MethodInfo Method (Type type, string name) {
			if (!methods.TryGetValue ((type, name), out MethodInfo m)) {
				for (Type t = type; m == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				}
				methods [(type, name)] = m;
			}
			return m;
		}

		// Calls a script's method by name, with or without its one parameter.
		internal static object Call (MonoBehaviour b, string name, params object[] args) {
			MethodInfo m = Method (b.GetType (), name);
			if (m == null) {
				return null;
			}
			try {
				return m.Invoke (b, m.GetParameters ().Length == 0 ? null : new object[] { args.Length > 0 ? args [0] : null });
			} catch (TargetInvocationException e) {
				Report (e.InnerException, b.GetType ().Name + "." + name);
				return null;
			} catch (ArgumentException) {
				return null;
			}
		}

		// A script's exception is logged; the same one again, as from an Update, only once.
		static void Report (Exception e, string where) {
			string line = e.GetType ().Name + ": " + e.Message + " (in " + where + ")";
			if (reported.Add (line)) {
				Console.WriteLine (line);
			}
		}

		// A message to every enabled script on an active object.
		public static void Send (GameObject target, string message, params object[] args) {
			if (Object.Dead (target) || !target.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour> ().ToList ()) {
				if (b.enabled && !b.destroyed) {
					Call (b, message, args);
				}
			}
		}

		public static void Broadcast (string message, params object[] args) {
			foreach (GameObject g in objects.ToArray ()) {
				Send (g, message, args);
			}
		}

		// A service's answer, delivered at the start of the next frame.
		public static void Later (Action answer) {
			later.Add (answer);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine { owner = owner, routine = routine };
			if (Advance (r)) {
				routines.Add (r);
			}
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay) {
			routines.Add (new Routine { owner = owner, method = method, wake = Now () + delay, frame = frame });
		}

		static double Now () {
			return frame / 60.0;
		}

		static bool Advance (Routine r) {
			try {
				if (!r.routine.MoveNext ()) {
					return false;
				}
			} catch (Exception e) {
				Report (e, "a coroutine of " + r.owner.GetType ().Name);
				return false;
			}
			r.frame = frame;
			// Only WaitForSeconds delays a coroutine; any other yielded value resumes it on the
			// next frame, where Unity would, for example, run a yielded IEnumerator to its end
			// first.
			r.wake = Now () + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject g in objects.ToArray ()) {
				if (g.activeInHierarchy) {
					live.AddRange (g.components.OfType<MonoBehaviour> ().Where (b => b.enabled));
				}
			}
			return live;
		}

		static void Each (string message) {
			foreach (MonoBehaviour b in Live ()) {
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) {
					Call (b, message);
				}
			}
		}

		static void Starts () {
			foreach (MonoBehaviour b in Live ()) {
				if (!b.started && b.enabled && !b.destroyed) {
					b.started = true;
					if (Call (b, "Start") is IEnumerator routine) {
						StartCoroutine (b, routine);
					}
				}
			}
		}

		static void Step () {
			foreach (GameObject g in objects.ToArray ()) {
				Rigidbody body = g.GetComponent<Rigidbody> ();
				if (body != null && g.activeInHierarchy && !body.sleeping) {
					// Velocity alone moves a body: no gravity, drag or turning from
					// angularVelocity, and nothing stops bodies passing through each other, unlike
					// Unity's physics.
					g.transform.position += body.velocity * FrameTime;
				}
			}
			List<Collider> colliders = new List<Collider> ();
			foreach (GameObject g in objects) {
				if (g.activeInHierarchy) {
					colliders.AddRange (g.components.OfType<Collider> ().Where (c => c.enabled));
				}
			}
			List<bool> bodied = colliders.ConvertAll (c => Body (c) != null);
			HashSet<long> touching = new HashSet<long> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					long key = Pair (a.id, b.id);
					if (Related (a.transform, b.transform) || (!bodied [i] && !bodied [j])
						|| Physics.ignoredPairs.Contains (key) || Physics.ignoredLayers.Contains (Pair (a.gameObject.layer, b.gameObject.layer))
						|| !a.bounds.Intersects (b.bounds)) {
						continue;
					}
					touching.Add (key);
					if (contacts.Contains (key)) {
						continue;
					}
					// Only the first frame of contact is reported; no Stay or Exit message
					// follows, as Unity would send.
					if (a.isTrigger || b.isTrigger) {
						Send (a.gameObject, "OnTriggerEnter", b);
						Send (b.gameObject, "OnTriggerEnter", a);
					} else {
						Send (a.gameObject, "OnCollisionEnter", new Collision (b));
						Send (b.gameObject, "OnCollisionEnter", new Collision (a));
					}
				}
			}
			contacts = touching;
		}

		static bool Related (Transform a, Transform b) {
			for (Transform t = a; t != null; t = t.parent) {
				if (ReferenceEquals (t, b)) {
					return true;
				}
			}
			for (Transform t = b.parent; t != null; t = t.parent) {
				if (ReferenceEquals (t, a)) {
					return true;
				}
			}
			return false;
		}

		static Rigidbody Body (Collider c) {
			for (Transform t = c.transform; t != null; t = t.parent) {
				Rigidbody body = t.gameObject.GetComponent<Rigidbody> ();
				if (body != null) {
					return body;
				}
			}
			return null;
		}

		static void Resume () {
			foreach (Routine r in routines.ToArray ()) {
				if (Object.Dead (r.owner)) {
					routines.Remove (r);
				} else if (r.frame < frame && Now () >= r.wake - 1e-6) {
					if (r.method != null) {
						routines.Remove (r);
						Call (r.owner, r.method);
					} else if (!r.owner.gameObject.activeInHierarchy || !Advance (r)) {
						routines.Remove (r);
					}
				}
			}
		}

		public static void Frame () {
			frame++;
			Time.time = (float)Now ();
			// Each frame counts as exactly 1/60 s however long it really took, while Unity
			// measures the real time between frames.
			Time.deltaTime = FrameTime;
			List<Action> answers = new List<Action> (later);
			later.Clear ();
			foreach (Action answer in answers) {
				try {
					answer ();
				} catch (Exception e) {
					Report (e, "a service's answer");
				}
			}
			Starts ();
			// FixedUpdate and the physics step run exactly once per frame here; Unity runs them
			// zero or more times to keep a fixed timestep.
			Each ("FixedUpdate");
			Step ();
			Starts ();
			Each ("Update");
			Resume ();
			// Called once a frame here, while Unity calls OnGUI once for each GUI event, so at
			// least twice in a frame with layout and repaint.
			Each ("OnGUI");
			foreach (Object o in doomed.ToArray ()) {
				Kill (o);
			}
			doomed.Clear ();
			if (pendingLoad != null) {
				object scene = pendingLoad;
				pendingLoad = null;
				LoadScene (scene);
			}
		}
	}
}
