/*
 * Builds every scene of the game in code: Register pairs each scene name with a builder, and each
 * builder creates named GameObjects through the helpers Obj, Objs, Pic, Label, Audio, Clip and
 * Art, then fills the public fields of that scene's scripts with them. Children are added in call
 * order, so array indexes and child indexes agree. GamePlay is the largest builder: it lays out
 * three square tracks, turns the two per-level tables into the level list, and makes the opponent
 * groups and the player bikes as prefabs kept out of Engine.roots. The sprites and clips carry
 * only a name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, with the public fields wired as the scene would wire them.
/// The art is blank sprites named for their role, the clips are silent.
/// </summary>
public static class Scenes {

	// Per level: the opponent group and the laps.
	static readonly int[] level_opponents = { 0, 0, 1, 1, 1, 2, 2, 2, 2, 2 };
	/// <summary>
	/// Laps per level, indexed like level_opponents. LevelSelection is given this array object
	/// itself, not a copy, so a write into its total_laps also changes the laps that the GamePlay
	/// builder reads afterwards.
	/// </summary>
	static readonly int[] level_laps = { 1, 1, 1, 1, 2, 2, 2, 2, 3, 3 };

	/// <summary>
	/// The names are the keys the scenes are loaded by, as Host.Main does with "SplashScreen".
	/// </summary>
	public static void Register () {
		Engine.Register ("SplashScreen", SplashScreen);
		Engine.Register ("MainMenu", MainMenu);
		Engine.Register ("BicycleSelection", BicycleSelection);
		Engine.Register ("ModeSelection", ModeSelection);
		Engine.Register ("LevelSelection", LevelSelection);
		Engine.Register ("TrackSelection", TrackSelection);
		Engine.Register ("LoadingScreen", LoadingScreen);
		Engine.Register ("GamePlay", GamePlay);
	}

	/// <summary>
	/// The parent is set before the active flag, so SetActive compares the object's state under
	/// that parent. A new object starts in Engine.roots and leaves it once parented. Creating an
	/// object with active false fires OnDisable through Engine.Notify only when the parent chain is
	/// active.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Makes one object per name, each added as the parent's next child in the given order, so
	/// names[i] becomes element i of the result.
	/// </summary>
	static GameObject[] Objs (GameObject parent, bool active, params string[] names) {
		return names.Select (n => Obj (n, parent, active)).ToArray ();
	}

	static Sprite[] Art (params string[] names) {
		return names.Select (n => new Sprite { name = n }).ToArray ();
	}

	/// <summary>
	/// Numbers the names from 0, so Art ("bike", 4) gives bike0 to bike3.
	/// </summary>
	static Sprite[] Art (string name, int count) {
		return Art (Enumerable.Range (0, count).Select (i => name + i).ToArray ());
	}

	/// <summary>
	/// With no sprite name the Image keeps a null sprite, which Host's show prints as sprite=none.
	/// </summary>
	static Image Pic (string name, GameObject parent, string sprite = null, bool active = true) {
		Image image = Obj (name, parent, active).AddComponent<Image> ();
		if (sprite != null) image.sprite = new Sprite { name = sprite };
		return image;
	}

	static Text Label (string name, GameObject parent) {
		return Obj (name, parent).AddComponent<Text> ();
	}

	static AudioSource Audio (string name, GameObject parent) {
		return Obj (name, parent).AddComponent<AudioSource> ();
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	static void SplashScreen () {
		// The splash object carries both the splash script and PluginsInitialization, whose Start
		// sets the ad flags that the menus read.
		GameObject splash = Obj ("Splash");
		splash.AddComponent<SplashScreen> ();
		splash.AddComponent<PluginsInitialization> ();
	}

	static void MainMenu () {
		MainMenuController menu = Obj ("MainMenu").AddComponent<MainMenuController> ();
		// All three panels are created active. Index 0 is MainPanel, which holds the play and
		// remove-ads buttons, and index 1 is SettingsPanel, which holds the music and sound
		// buttons.
		menu.panels = Objs (menu.gameObject, true, "MainPanel", "SettingsPanel", "ExitPanel");
		Pic ("PlayButton", menu.panels [0], "play").gameObject.AddComponent<PlayButtonAnimation> ();
		menu.remove_ad_btn = Pic ("RemoveAdsButton", menu.panels [0], "remove_ads").gameObject;
		// In each pair the "on" sprite is at index 0 and the "off" sprite at index 1.
		menu.music_on_off = Art ("music_on", "music_off");
		menu.sound_on_off = Art ("sound_on", "sound_off");
		menu.music_on_off_pressed = Art ("music_on_pressed", "music_off_pressed");
		menu.sound_on_off_pressed = Art ("sound_on_pressed", "sound_off_pressed");
		menu.music_image = Pic ("MusicButton", menu.panels [1]);
		menu.sound_image = Pic ("SoundButton", menu.panels [1]);
		menu.music_btn = menu.music_image.gameObject.AddComponent<Button> ();
		menu.sound_btn = menu.sound_image.gameObject.AddComponent<Button> ();
		menu.music_source = Audio ("Music", menu.gameObject);
		menu.sound_source = Audio ("Sound", menu.gameObject);
		menu.button_clip = Clip ("button");
	}

	static void BicycleSelection () {
		BicycleSelection shop = Obj ("BicycleSelection").AddComponent<BicycleSelection> ();
		GameObject table = Obj ("TurnTable", shop.gameObject);
		shop.gameObject.AddComponent<TurnTableAnimation> ().turn_table = table;
		// The bikes hang under TurnTable, which is handed to TurnTableAnimation. Each bike gets
		// its own Lock image, so lock_bikes[i] belongs to bikes[i].
		shop.bikes = Objs (table, true, "Bike0", "Bike1", "Bike2", "Bike3");
		shop.lock_bikes = shop.bikes.Select (b => Pic ("Lock", b, "lock").gameObject).ToArray ();
		shop.vehicle_image = Enumerable.Range (0, 4).Select (i => Pic ("BikeButton" + i, shop.gameObject)).ToArray ();
		shop.bike_selection_btns = shop.vehicle_image.Select (i => i.gameObject.AddComponent<Button> ()).ToArray ();
		shop.pressed_sprite = Art ("bike_pressed", 4);
		shop.unpressed_sprite = Art ("bike", 4);
		shop.bike_properties = new[] { "Speed", "Acceleration", "Handling" }.Select (n => Pic (n, shop.gameObject, "bar").gameObject).ToArray ();
		// btns[0] is the play button and btns[1] the buy button, which starts inactive. texts[0]
		// shows the cash and texts[1] the price.
		shop.btns = new[] { Pic ("PlayButton", shop.gameObject, "play").gameObject, Pic ("BuyButton", shop.gameObject, "buy", false).gameObject };
		shop.texts = new[] { Label ("Cash", shop.gameObject), Label ("Price", shop.gameObject) };
		// One price per bike, by index: Bike0 costs 0, Bike1 3000, Bike2 7000 and Bike3 12000.
		shop.bike_prices = new[] { 0, 3000, 7000, 12000 };
		shop.cash_not_enough = Obj ("NotEnoughCashPanel", shop.gameObject, false);
		shop.music_source = Audio ("Music", shop.gameObject);
		shop.sound_source = Audio ("Sound", shop.gameObject);
		shop.button = Clip ("button");
	}

	static void ModeSelection () {
		ModeSelection modes = Obj ("ModeSelection").AddComponent<ModeSelection> ();
		modes.mode_image = new[] { Pic ("RaceMode", modes.gameObject), Pic ("FreeRideMode", modes.gameObject) };
		modes.pressed_sprite = Art ("mode_pressed", 2);
		modes.unpressed_sprite = Art ("mode", 2);
		// Only the free ride image (index 1) gets a lock; race mode (index 0) has none.
		modes.lock_btn = Pic ("LockButton", modes.mode_image [1].gameObject, "lock").gameObject;
		modes.mode_lock_panel = Obj ("ModeLockPanel", modes.gameObject, false);
		modes.music_source = Audio ("Music", modes.gameObject);
		modes.sound_source = Audio ("Sound", modes.gameObject);
		modes.button = Clip ("button");
	}

	static void LevelSelection () {
		LevelSelection menu = Obj ("LevelSelection").AddComponent<LevelSelection> ();
		menu.panels = new[] { Obj ("LevelPanel", menu.gameObject) };
		menu.content = Obj ("Content", menu.panels [0]);
		// Adding the RectTransform swaps out Content's Transform (see GameObject.Attach). It has
		// to happen before the level images are parented to Content on the next line.
		menu.content.AddComponent<RectTransform> ();
		// Makes ten level images, Level1 to Level10, whose objects double as the levels. Each
		// level then gets, in this order, inactive Lock and NextLevel children, Time and Place
		// labels, and a Reward holding four inactive medal objects.
		menu.level_image = Enumerable.Range (0, 10).Select (i => Pic ("Level" + (i + 1), menu.content)).ToArray ();
		menu.levels = menu.level_image.Select (i => i.gameObject).ToArray ();
		foreach (GameObject level in menu.levels) Objs (level, false, "Lock", "NextLevel");
		menu.time_text = menu.levels.Select (l => Label ("Time", l)).ToArray ();
		menu.position_text = menu.levels.Select (l => Label ("Place", l)).ToArray ();
		menu.rewards = menu.levels.Select (l => Obj ("Reward", l)).ToArray ();
		foreach (GameObject reward in menu.rewards) Objs (reward, false, "NoReward", "Gold", "Silver", "Bronze");
		menu.total_laps = level_laps;
		menu.button_pressed_sprite = Art ("level_pressed", 10);
		menu.button_unpressed_sprite = Art ("level", 10);
		menu.level_locked_panel = Obj ("LevelLockedPanel", menu.gameObject, false);
		menu.music_source = Audio ("Music", menu.gameObject);
		menu.sound_source = Audio ("Sound", menu.gameObject);
		menu.button = Clip ("button");
		LevelRewardedVideo video = Obj ("RewardedVideo", menu.gameObject).AddComponent<LevelRewardedVideo> ();
		video.video_not_available = Obj ("VideoNotAvailablePanel", video.gameObject, false);
	}

	static void TrackSelection () {
		TrackSelection tracks = Obj ("TrackSelection").AddComponent<TrackSelection> ();
		// The track images go in the field named mode_images: Track1 to Track3, with three pressed
		// and three unpressed sprites.
		tracks.mode_images = Enumerable.Range (0, 3).Select (i => Pic ("Track" + (i + 1), tracks.gameObject)).ToArray ();
		tracks.pressed_sprite = Art ("track_pressed", 3);
		tracks.unpressed_sprite = Art ("track", 3);
		tracks.music_source = Audio ("Music", tracks.gameObject);
		tracks.sound_source = Audio ("Sound", tracks.gameObject);
		tracks.button = Clip ("button");
	}

	static void LoadingScreen () {
		// Both are root objects with their own Image. The bar carries the LoadingScreen script and
		// the wheel carries its animation.
		Pic ("LoadingBar", null, "bar").gameObject.AddComponent<LoadingScreen> ();
		Pic ("LoadingWheel", null, "wheel").gameObject.AddComponent<LoadingWheelAnimation> ();
	}

	static void GamePlay () {
		// The manager scripts share one GameManager object, so each can reach the others with
		// GetComponent. The Race child holds LapManager together with its own AudioSource and
		// PositionManager.
		GameObject manager = Obj ("GameManager");
		BicyclesSpawnManager spawn = manager.AddComponent<BicyclesSpawnManager> ();
		TrackManager tracks = manager.AddComponent<TrackManager> ();
		LevelManager levels = manager.AddComponent<LevelManager> ();
		UIManager ui = manager.AddComponent<UIManager> ();
		RaceManager race = manager.AddComponent<RaceManager> ();
		manager.AddComponent<TimeManager> ();
		GameObject race_object = Obj ("Race", manager);
		LapManager lap = race_object.AddComponent<LapManager> ();
		race_object.AddComponent<AudioSource> ();
		race_object.AddComponent<PositionManager> ();

		GameObject canvas = Obj ("Canvas");
		UIController ui_controller = canvas.AddComponent<UIController> ();
		// Creates four panels, all hidden, then shows ControlsPanel (index 0) alone. This is the
		// same state that UIController.activatingPanel (0) gives.
		ui_controller.panels = Objs (canvas, false, "ControlsPanel", "PausePanel", "SettingsPanel", "RatePromptPanel");
		ui_controller.panels [0].SetActive (true);
		ui.gamePlay_mode1 = Obj ("RaceHud", canvas);
		ui.lap_text = Label ("Lap", ui.gamePlay_mode1);
		ui.position_text = Label ("Place", ui.gamePlay_mode1);
		ui.time_text = Label ("Time", ui.gamePlay_mode1);
		ui.gamePlay_mode2 = Obj ("FreeRideHud", canvas);
		ui.wrong_direction = Obj ("WrongWay", canvas, false);
		ui.buttons_control = Obj ("Buttons", canvas);
		ui.tilt_control = Obj ("Tilt", canvas);
		race.ready_start = Obj ("Countdown", canvas);
		// The countdown children, named "3", "2", "1" and "Go", start hidden.
		Objs (race.ready_start, false, "3", "2", "1", "Go");
		ui.LevelComplete = Obj ("LevelComplete", canvas, false);
		// The complete and fail panels each get their own set of six result rows.
		ui.complete_positions = Results ("CompletePositions", ui.LevelComplete);
		ui.complete_level_text = Label ("Time", ui.LevelComplete);
		ui.cash_text = Label ("Cash", ui.LevelComplete);
		ui.game_complete_reward = Obj ("Rewards", ui.LevelComplete);
		Objs (ui.game_complete_reward, false, "Gold", "Silver", "Bronze");
		ui.LevelFail = Obj ("LevelFail", canvas, false);
		ui.fail_positions = Results ("FailPositions", ui.LevelFail);
		ui.fail_level_text = Label ("Time", ui.LevelFail);
		ui.fail_cash_text = Label ("Cash", ui.LevelFail);
		ui.game_complete_panel = Obj ("GameCompletePanel", canvas, false);
		ui.rate_us_panel = Obj ("RateUsPanel", canvas, false);

		lap.ui_controller = ui_controller;
		// position_manager is given the Race object itself, not its PositionManager component.
		lap.position_manager = race_object;
		lap.music_source = Audio ("Music", manager);
		lap.green_image = new Sprite { name = "green" };
		lap.green_image_position = new Sprite { name = "green_place" };
		lap.red_image = new Sprite { name = "red" };
		lap.red_image_position = new Sprite { name = "red_place" };
		lap.level_complete_clip = Clip ("level_complete");
		lap.level_fail_clip = Clip ("level_fail");
		lap.yahoo_clip = Clip ("yahoo");

		spawn.bike_camera = Obj ("BikeCamera");
		spawn.bike_camera.AddComponent<camSwitcher> ();
		// Each of the four arrays has one entry per track, so index t ties a track to its
		// waypoints, spawn point and finish point.
		tracks.tracks = new GameObject[3];
		tracks.waypoints = new GameObject[3];
		tracks.spawnpoints = new GameObject[3];
		tracks.finish_points = new GameObject[3];
		for (int t = 0; t < 3; t++) {
			// A square loop of side 100 to 140 from the finish line at the origin; the last
			// waypoint stands on the finish line and the spawn slots beside it.
			float side = 100 + 20 * t;
			// Every track starts inactive, with its waypoints, spawn slots and finish point as
			// children.
			GameObject track = Obj ("Track" + (t + 1), null, false);
			tracks.tracks [t] = track;
			tracks.waypoints [t] = Obj ("Waypoints", track);
			// The corners are fractions of side in x and z, walked in order. For side 100 the
			// waypoints lie at (0,0,50), (0,0,100), (50,0,100), (100,0,100), (100,0,50),
			// (100,0,0), (50,0,0) and (0,0,0): 50 apart, for a lap of 400.
			float[,] corners = { { 0, .5f }, { 0, 1 }, { .5f, 1 }, { 1, 1 }, { 1, .5f }, { 1, 0 }, { .5f, 0 }, { 0, 0 } };
			for (int w = 0; w < 8; w++) {
				GameObject waypoint = Obj ("Waypoint" + w, tracks.waypoints [t]);
				waypoint.transform.position = new Vector3 (corners [w, 0] * side, 0, corners [w, 1] * side);
				waypoint.AddComponent<MyGizmos> ().size = 1f;
			}
			tracks.spawnpoints [t] = Obj ("SpawnPoint", track);
			for (int s = 0; s < 6; s++) {
				GameObject slot = Obj ("Slot" + s, tracks.spawnpoints [t]);
				// Places six slots in a row at x = -5, -3, -1, 1, 3 and 5 (s from 0 to 5). That is
				// enough for the largest group of five plus the player.
				slot.transform.position = new Vector3 (-5 + 2 * s, 0, 0);
				slot.AddComponent<SpawningGizmos> ().size = 0.5f;
			}
			tracks.finish_points [t] = Obj ("FinishPoint", track);
			// A radius of 6 around the origin takes in every spawn slot (the farthest is 5 away)
			// as well as the last waypoint.
			tracks.finish_points [t].AddComponent<Collider> ().radius = 6f;
		}
		// The spawner shares the track manager's array, not a copy.
		spawn.spawnpoints = tracks.spawnpoints;
		// An empty array rather than null: this scene has no obstacles.
		spawn.obstacles = new GameObject[0];

		// Level i + 1 takes entry i of both tables. For example, index 8 (level 9) gives opponent
		// group 2 and 3 laps.
		levels.levels = Enumerable.Range (0, 10).Select (i => new Levels { opponent = level_opponents [i], laps = level_laps [i] }).ToArray ();
		// Groups of three to five riders; at 10 a second or less, a lap takes each of them over
		// 35 s.
		spawn.opponent_prefabs = new GameObject[3];
		for (int g = 0; g < 3; g++) {
			spawn.opponent_prefabs [g] = Prefab ("Opponents" + (g + 1));
			for (int k = 0; k < 3 + g; k++) {
				// Rider k of a group rides at 10 - 0.5k, so the speeds run 10, 9.5, 9, 8.5 and, in
				// the group of five only, 8.
				Bike ("Opponent" + (k + 1), spawn.opponent_prefabs [g]).AddComponent<OpponentController> ().speed = 10f - 0.5f * k;
			}
		}
		spawn.player_prefabs = new GameObject[4];
		for (int b = 0; b < 4; b++) {
			// Makes the player bikes as root prefabs, four of them, as many as BicycleSelection
			// offers. Each gets a DirectionController wired to the scene's WrongWay warning and a
			// Body child holding Bicyclebody.
			spawn.player_prefabs [b] = Bike ("Bicycle" + b, null);
			spawn.player_prefabs [b].AddComponent<DirectionController> ().wrong_direction = ui.wrong_direction;
			Obj ("Body", spawn.player_prefabs [b]).AddComponent<Bicyclebody> ();
		}
	}

	// An asset, outside the running scene: it runs only once instantiated.
	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject (name);
		// The constructor adds every new object to Engine.roots. Removing it again leaves the
		// prefab under no root, so Host's show, which walks Engine.roots, never lists it.
		Engine.roots.Remove (prefab);
		return prefab;
	}

	static GameObject Bike (string name, GameObject parent) {
		// Makes a prefab when there is no parent (the player's bikes), otherwise a rider inside a
		// group prefab. Either way the bike gets the controlHub whose rearBrakeOn stops the rider,
		// a collider of radius 1 for the trigger checks, a CheckPointController and an
		// AudioSource.
		GameObject bike = parent == null ? Prefab (name) : Obj (name, parent);
		bike.AddComponent<controlHub> ();
		bike.AddComponent<CheckPointController> ();
		bike.AddComponent<Collider> ().radius = 1f;
		bike.AddComponent<AudioSource> ();
		return bike;
	}

	// A row per rider of the largest group and the player: a name image with its text, and a
	// place image.
	static GameObject Results (string name, GameObject parent) {
		GameObject results = Obj (name, parent);
		// Makes six hidden rows, Place1 to Place6. Each holds a NameImage with a Name text preset
		// to "Rider", then a PlaceImage.
		for (int r = 0; r < 6; r++) {
			GameObject row = Obj ("Place" + (r + 1), results, false);
			Label ("Name", Pic ("NameImage", row).gameObject).text = "Rider";
			Pic ("PlaceImage", row);
		}
		return results;
	}
}
