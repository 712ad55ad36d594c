// Stand-in for the Unity engine: the objects, components, maths and saves that the scripts in src/
// and the example host call, each doing its plain job. There is no renderer, no sound and no real
// physics; the frame loop runs in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		// An absent object tests false, as in Unity.
		public static implicit operator bool (Object o) {
			// Only a null reference tests false here, while Unity also makes a destroyed object
			// test false.
			return !ReferenceEquals (o, null);
		}

		public static Object Instantiate (Object original) {
			// Only a GameObject can be copied here: any other object fails the cast with an
			// InvalidCastException, whereas Unity's Instantiate also copies components and assets.
			return Engine.Clone ((GameObject)original, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Engine.Clone ((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active_self = true;

		// A new object stands in the running scene until it is given a parent.
		public GameObject (string name) {
			this.name = name;
			Attach (new Transform ());
			Engine.roots.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy { get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active_self = value;
			if (was != activeInHierarchy) {
				Engine.Notify (this, value ? "OnEnable" : "OnDisable");
			}
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			Attach (component);
			return component;
		}

		// A RectTransform takes the place of the Transform of a new object.
		internal void Attach (Component component) {
			component.gameObject = this;
			if (component is Transform) {
				if (transform == null) components.Add (component); else components [0] = component;
				transform = (Transform)component;
			} else {
				components.Add (component);
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Itself, then its parents.
		public T GetComponentInParent<T> () {
			T found = GetComponent<T> ();
			return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () {
			// Components on inactive children are included here, while Unity's
			// GetComponentsInChildren with no argument skips inactive objects.
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> () {
			return gameObject.GetComponentInParent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T[] GetComponentsInChildren<T> () {
			return gameObject.GetComponentsInChildren<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {

		public void Invoke (string method, float time) {
			Engine.invokes.Add (new Engine.Call { owner = this, method = method, due = Engine.time + time, rate = -1 });
		}

		public void InvokeRepeating (string method, float time, float rate) {
			Engine.invokes.Add (new Engine.Call { owner = this, method = method, due = Engine.time + time, rate = rate });
		}

		public void CancelInvoke () {
			Engine.invokes.RemoveAll (c => c.owner == this);
		}

		// Runs the routine up to its first yield, as Unity does.
		public void StartCoroutine (string method) {
			Engine.Resume (new Engine.Call { owner = this, routine = (IEnumerator)Engine.Send (this, method) });
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
	}

	public class Transform : Component {
		public Quaternion rotation = Quaternion.identity;
		Vector3 local_position;
		Transform parent_transform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			// The world position is the parent's position plus the local offset, with the parent's
			// rotation and scale ignored; Unity's position takes both into account.
			get { return parent_transform == null ? local_position : parent_transform.position + local_position; }
			set { local_position = parent_transform == null ? value : value - parent_transform.position; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		// Keeps the world position, as Unity's parent setter does.
		public Transform parent {
			get { return parent_transform; }
			set {
				Vector3 world = position;
				if (parent_transform == null) Engine.roots.Remove (gameObject); else parent_transform.children.Remove (this);
				parent_transform = value;
				if (value == null) Engine.roots.Add (gameObject); else value.children.Add (this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = eulerAngles + new Vector3 (x, y, z);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3 (a.x * k, a.y * k, a.z * k); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float max_distance) {
			float distance = Distance (current, target);
			return distance <= max_distance ? target : current + (target - current) * (max_distance / distance);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	// Holds the Euler angles alone, kept within 0 to 360 as Unity reports them.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (Wrap (x), Wrap (y), Wrap (z)) };
		}

		static float Wrap (float angle) {
			return (angle % 360f + 360f) % 360f;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1f, a = 1f }; } }
		public static Color yellow { get { return new Color { r = 1f, g = 0.92f, b = 0.016f, a = 1f }; } }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Floor (float f) {
			return (float)Math.Floor (f);
		}
	}

	public static class Time {
		public static float deltaTime { get { return Engine.step; } }
	}

	public static class Application {
		public static void OpenURL (string url) {
			Engine.output.WriteLine ("open URL " + url);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	// The stand-in renderer: one line per sphere.
	public static class Gizmos {
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius) {
			Engine.output.WriteLine (string.Format (CultureInfo.InvariantCulture, "sphere {0} at {1} radius {2}", color, center, radius));
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	// No sound device: a clip played makes no sound.
	public class AudioSource : Behaviour {
		public bool mute;

		public void PlayOneShot (AudioClip clip) {
		}
	}

	// A sphere for the trigger checks of the frame loop.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	// Kept in a plain text file in the working folder, one "key type value" a line.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Saved () {
			if (prefs == null) {
				prefs = new Dictionary<string, object> ();
				foreach (string line in File.Exists (file) ? File.ReadAllLines (file) : new string[0]) {
					string[] part = line.Split (' ');
					prefs [part [0]] = part [1] == "int" ? int.Parse (part [2]) : (object)float.Parse (part [2], CultureInfo.InvariantCulture);
				}
			}
			return prefs;
		}

		static void Save () {
			File.WriteAllLines (file, prefs.Select (p => p.Key + (p.Value is int ? " int " : " float ") + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt (string key) {
			object value;
			return Saved ().TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static float GetFloat (string key) {
			object value;
			return Saved ().TryGetValue (key, out value) && value is float ? (float)value : 0f;
		}

		/// <summary>
		/// Each set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		public static void SetInt (string key, int value) {
			Saved () [key] = value;
			Save ();
		}

		public static void SetFloat (string key, float value) {
			Saved () [key] = value;
			Save ();
		}

		public static void DeleteAll () {
			Saved ().Clear ();
			Save ();
		}

		// For the host's "show": every saved key, sorted.
		public static string Dump () {
			return string.Join (" ", Saved ().OrderBy (p => p.Key, StringComparer.Ordinal).Select (p => p.Key + "=" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// Done at the end of the frame.
		public static void LoadScene (string name) {
			Engine.pending = name;
		}
	}
}

namespace UnityEngine.Advertisements {

	public static class Advertisement {
	}
}
