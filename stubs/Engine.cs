// Stand-in for the Unity engine's player loop: scene loading, the frame loop at a fixed step,
// messages sent by name, Invokes, coroutines and trigger checks. The host registers a builder per
// scene name and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		/// <summary>
		/// Each Frame moves time on by exactly this step and runs FixedUpdate once, while Unity's
		/// frames vary in length and may run FixedUpdate zero or several times.
		/// </summary>
		public const float step = 1f / 50f;
		public static TextWriter output = Console.Out;
		public static string scene;
		public static bool quit;
		public static double time;
		public static readonly List<GameObject> roots = new List<GameObject> ();

		internal static string pending;
		internal static List<Call> invokes = new List<Call> ();
		static List<Call> routines = new List<Call> ();
		static List<Action> next_frame = new List<Action> ();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();

		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public float rate;
		}

		public static void Register (string name, Action build) {
			builders [name] = build;
		}

		// Drops the running scene, with its Invokes and coroutines, and builds the named one.
		public static void Load (string name) {
			foreach (GameObject root in roots.ToList ()) {
				// Only OnDisable reaches the dropped scene's behaviours, while Unity also sends
				// them OnDestroy on unload.
				if (root.activeSelf) Notify (root, "OnDisable");
			}
			roots.Clear ();
			invokes.Clear ();
			routines.Clear ();
			touching.Clear ();
			pending = null;
			scene = name;
			builders [name] ();
		}

		// Called from outside the loop (an ad SDK's callback) at the start of the next frame.
		public static void NextFrame (Action action) {
			next_frame.Add (action);
		}

		public static void Run (float seconds) {
			for (int n = (int)Math.Round (seconds / step); n > 0 && !quit; n--) Frame ();
		}

		public static void Frame () {
			List<Action> actions = next_frame.ToList ();
			next_frame.Clear ();
			foreach (Action action in actions) action ();

			List<Behaviour> running = Running<Behaviour> ();
			// Awake and OnEnable wait for the next Frame here, while Unity calls them as soon as
			// an active object is loaded or instantiated.
			foreach (Behaviour b in running.Where (b => !b.awoken)) {
				b.awoken = true;
				Send (b, "Awake");
				if (b.enabled) Send (b, "OnEnable");
			}
			foreach (Behaviour b in running) {
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (Behaviour b in running) {
					if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send (b, message);
				}
			}

			foreach (Call call in invokes.ToList ()) {
				if (call.due > time + 1e-6 || !invokes.Contains (call)) continue;
				if (call.rate < 0) invokes.Remove (call); else call.due += call.rate;
				Send (call.owner, call.method);
			}
			foreach (Call call in routines.ToList ()) {
				if (call.due <= time + 1e-6 && routines.Remove (call)) Resume (call);
			}

			List<Collider> colliders = Running<Collider> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders [i], b = colliders [j];
					Tuple<Collider, Collider> pair = Tuple.Create (a, b);
					// Two colliders touch here by the distance of their centres against the sum of
					// their radii alone, while Unity sends OnTriggerEnter only when one of them is
					// a trigger and a Rigidbody is involved.
					if (Vector3.Distance (a.transform.position, b.transform.position) > a.radius + b.radius) {
						// Parting sends no OnTriggerExit here, unlike Unity.
						touching.Remove (pair);
					} else if (touching.Add (pair)) {
						foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour> ()) Send (m, "OnTriggerEnter", b);
						foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour> ()) Send (m, "OnTriggerEnter", a);
					}
				}
			}

			if (pending != null) Load (pending);
			time += step;
		}

		// Runs a coroutine to its next yield: a WaitForSeconds, or null for the next frame.
		internal static void Resume (Call call) {
			if (!call.routine.MoveNext ()) return;
			WaitForSeconds wait = call.routine.Current as WaitForSeconds;
			call.due = time + (wait == null ? step / 2 : wait.seconds);
			routines.Add (call);
		}

		// Draws the running scene's gizmos, as the editor would.
		public static void DrawGizmos () {
			foreach (Behaviour b in Running<Behaviour> ()) Send (b, "OnDrawGizmos");
		}

		// Every component of the running scene, inactive objects included.
		public static List<T> All<T> () {
			return roots.ToList ().SelectMany (r => r.GetComponentsInChildren<T> ()).ToList ();
		}

		static List<T> Running<T> () {
			List<T> found = new List<T> ();
			foreach (GameObject root in roots.ToList ()) Collect (root, found);
			return found;
		}

		static void Collect<T> (GameObject go, List<T> found) {
			if (!go.activeSelf) return;
			found.AddRange (go.components.OfType<T> ());
			foreach (Transform child in go.transform.children) Collect (child.gameObject, found);
		}

		internal static void Notify (GameObject go, string message) {
			foreach (Behaviour b in go.components.OfType<Behaviour> ()) {
				if (b.awoken && b.enabled) Send (b, message);
			}
			foreach (Transform child in go.transform.children) {
				if (child.gameObject.activeSelf) Notify (child.gameObject, message);
			}
		}

		// Calls the named method, private ones included, if the behaviour has it.
		internal static object Send (Component target, string name, params object[] args) {
			Tuple<Type, string> key = Tuple.Create (target.GetType (), name);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			return method == null ? null : method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
		}

		// Copies an object, its children and each component's field values into the running scene.
		internal static GameObject Clone (GameObject original, Transform parent) {
			GameObject copy = new GameObject (original.name + (parent == null ? "(Clone)" : ""));
			copy.tag = original.tag;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			if (parent != null) copy.transform.parent = parent;
			foreach (Component component in original.components.Skip (1)) {
				Component made = (Component)Activator.CreateInstance (component.GetType ());
				for (Type t = component.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						field.SetValue (made, field.GetValue (component));
					}
				}
				if (made is Behaviour) ((Behaviour)made).awoken = ((Behaviour)made).started = false;
				copy.Attach (made);
			}
			foreach (Transform child in original.transform.children) Clone (child.gameObject, copy.transform);
			if (!original.activeSelf) copy.SetActive (false);
			return copy;
		}
	}
}
