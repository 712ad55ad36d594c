using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the game starts: no saves, the splash scene built, and the example host
/// taking the player's commands.
/// </summary>
public abstract class Game {

	protected StringWriter output = new StringWriter ();
	Host host = new Host ();

	protected Game () {
		Engine.output = output;
		Engine.quit = false;
		PlayerPrefs.DeleteAll ();
		PluginsInitialization.isPluginInitialized = false;
		OpponentController.lap_counter_check = 0;
		Scenes.Register ();
		Engine.Load ("SplashScreen");
	}

	protected void Do (params string[] lines) {
		foreach (string line in lines) host.Do (line);
	}

	protected T Find<T> () {
		return Engine.All<T> ().First ();
	}

	protected GameObject Named (string name) {
		return Engine.All<Transform> ().First (t => t.gameObject.name == name).gameObject;
	}

	protected void ToModes () {
		Do ("wait 2.1", "press MainMenuController.btnEvents play", "press BicycleSelection.btnEvent play");
	}

	protected void ToLevels () {
		ToModes ();
		Do ("press ModeSelection.btnEvents select");
	}

	// Through the menus into a race, a little after the race scene's first frame.
	protected void ToRace (int level = 0, int track = 0) {
		ToLevels ();
		Do ("press LevelSelection.selectedLevel " + level, "press LevelSelection.btnEvent select", "press TrackSelection.btnEvents " + track, "press TrackSelection.btnEvents select", "wait 1.9");
	}
}
