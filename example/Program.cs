using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes, runs the frame loop and takes a player's input as typed
/// commands, one a line.
/// </summary>
public class Host {

	public static void Main () {
		Scenes.Register ();
		Engine.Load ("SplashScreen");
		Host host = new Host ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			host.Do (line);
		}
	}

	public void Do (string line) {
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Engine.output.WriteLine ("[" + Engine.scene + "] " + line);
		switch (words [0]) {
			case "wait":
				Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
				break;
			case "press":
				Press (words [1], words.Length > 2 ? words [2] : null);
				break;
			case "ride":
				Ride (int.Parse (words [1]));
				break;
			case "show":
				foreach (GameObject root in Engine.roots.ToList ()) Show (root, 0);
				Engine.output.WriteLine ("prefs: " + PlayerPrefs.Dump ());
				break;
			case "gizmos":
				Engine.DrawGizmos ();
				break;
			case "reset":
				new GameObject ("PlayerPrefsDelete").AddComponent<PlayerPrefsDelete> ();
				Engine.Frame ();
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Engine.output.WriteLine ("commands: wait S, press TYPE.METHOD [ARG], ride N, show, gizmos, reset, quit");
				break;
		}
	}

	// A click on a button wired to that public method, then the frame it happens in.
	void Press (string target, string arg) {
		string[] part = target.Split ('.');
		Component component = Engine.All<Component> ().FirstOrDefault (c => c.GetType ().Name == part [0]);
		MethodInfo method = component == null ? null : component.GetType ().GetMethod (part [1]);
		if (method == null) {
			Engine.output.WriteLine ("nothing to press: " + target);
			return;
		}
		ParameterInfo[] parameters = method.GetParameters ();
		method.Invoke (component, parameters.Length == 0 ? null : new[] { Convert.ChangeType (arg, parameters [0].ParameterType, CultureInfo.InvariantCulture) });
		GameObject first = Engine.roots.FirstOrDefault ();
		Engine.Frame ();
		// A scene the click opened gets its first frame too.
		if (Engine.roots.FirstOrDefault () != first) Engine.Frame ();
	}

	// The rider pedals to the next waypoint (back to the one before for N below 0), one a frame,
	// unless the rear brake is on.
	void Ride (int count) {
		DirectionController bike = Engine.All<DirectionController> ().FirstOrDefault ();
		if (bike == null) {
			Engine.output.WriteLine ("no rider in this scene");
			return;
		}
		Transform way = bike.waypoint_container.transform;
		for (int n = 0; n < Math.Abs (count) && !Engine.quit; n++) {
			if (!bike.GetComponent<controlHub> ().rearBrakeOn) {
				int near = Enumerable.Range (0, way.childCount).OrderBy (w => Vector3.Distance (way.GetChild (w).position, bike.transform.position)).First ();
				bike.transform.position = way.GetChild ((near + Math.Sign (count) + way.childCount) % way.childCount).position;
			}
			Engine.Frame ();
		}
	}

	static void Show (GameObject go, int depth) {
		if (!go.activeSelf) return;
		string line = new string (' ', 2 * depth) + go.name;
		Text text = go.GetComponent<Text> ();
		Image image = go.GetComponent<Image> ();
		Vector3 turn = go.transform.eulerAngles;
		if (text) line += " text=\"" + text.text + "\"";
		if (image) line += " sprite=" + (image.sprite ? image.sprite.name : "none") + " fill=" + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
		if (turn.x != 0 || turn.y != 0 || turn.z != 0) line += " rot=" + turn;
		Engine.output.WriteLine (line);
		for (int i = 0; i < go.transform.childCount; i++) Show (go.transform.GetChild (i).gameObject, depth + 1);
	}
}
