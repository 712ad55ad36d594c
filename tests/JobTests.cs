/*
 * Drives the game one feature at a time by sending text commands ("wait", "press", "ride",
 * "reset", "show", "gizmos") to the host, then checks scene names, saved PlayerPrefs, UI object
 * states and the text written to the shared output. Each test inherits the base constructor, so it
 * starts from deleted prefs, cleared static flags and the splash scene. Prefs set before a
 * navigation helper are what the next scene reads when it starts. ToModes, ToLevels and ToRace
 * build on one another, so a later path repeats every earlier menu step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, driven through the example host's scenes.
/// </summary>
public class JobTests : Game {

	/// <summary>
	/// The splash switches scenes between 1.9 and 2.1 s of simulated time. The plugin flag, which
	/// the base constructor clears, is set by the time the main menu is open.
	/// </summary>
	[Fact]
	public void Splash_opens_the_main_menu_after_two_seconds_with_the_ad_plugin_up () {
		Do ("wait 1.9");
		Assert.Equal ("SplashScreen", Engine.scene);
		Do ("wait 0.2");
		Assert.Equal ("MainMenu", Engine.scene);
		Assert.True (PluginsInitialization.isPluginInitialized);
	}

	[Fact]
	public void Main_menu_shows_panels_flips_sound_and_music_opens_links_and_quits () {
		// The settings button leaves only the second of the three panels active.
		Do ("wait 2.1", "press MainMenuController.btnEvents settings");
		MainMenuController menu = Find<MainMenuController> ();
		Assert.Equal (new[] { false, true, false }, menu.panels.Select (p => p.activeSelf));
		// After the reset, sound and music read 0; one press of each stores 1, which is the off
		// state shown by the off sprites and the muted sources, and a second sound press stores 0
		// again.
		Do ("press MainMenuController.btnEvents sound", "press MainMenuController.btnEvents music");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		Assert.Equal ("sound_off", menu.sound_image.sprite.name);
		Assert.Equal ("music_off_pressed", menu.music_btn.spriteState.pressedSprite.name);
		Assert.True (menu.sound_source.mute && menu.music_source.mute);
		Do ("press MainMenuController.btnEvents sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.Equal ("sound_on", menu.sound_image.sprite.name);
		Assert.False (menu.sound_source.mute);
		Do ("press MainMenuController.btnEvents home");
		Assert.Equal (new[] { true, false, false }, menu.panels.Select (p => p.activeSelf));
		// The first two presses write addresses from the ads singleton to the output, the third
		// writes a fixed store address, and the rate press also stores "rated" as 1.
		Do ("press MainMenuController.btnEvents moreApps", "press MainMenuController.btnEvents rateUs", "press MainMenuController.btnEvents 2");
		Assert.Contains ("open URL " + ConsoliAds.Instance.MoreFunURL (), output.ToString ());
		Assert.Contains ("open URL " + ConsoliAds.Instance.RateUsURL (), output.ToString ());
		Assert.Contains ("open URL https://play.google.com/store/apps/details?id=com.example.studio.game.two", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("rated"));
		// The remove-ads button stays shown until the RemoveAds pref is 1, and it hides only after
		// a wait lets the menu see the change.
		Assert.True (menu.remove_ad_btn.activeSelf);
		PlayerPrefs.SetInt ("RemoveAds", 1);
		Do ("wait 0.1");
		Assert.False (menu.remove_ad_btn.activeSelf);
		// A nonzero angle shows that the play button's rotation ran during the earlier waits.
		Assert.NotEqual (0f, Named ("PlayButton").transform.eulerAngles.z);
		// Exit shows only the third panel, and quit from there sets the flag that the base
		// constructor cleared.
		Do ("press MainMenuController.btnEvents exit");
		Assert.Equal (new[] { false, false, true }, menu.panels.Select (p => p.activeSelf));
		Do ("press MainMenuController.btnEvents quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void Bike_shop_shows_bikes_buys_with_enough_cash_and_plays_the_shown_bike () {
		PlayerPrefs.SetInt ("playerCash", 5000);
		// Going back from the bike shop returns to MainMenu before the shop is opened again.
		Do ("wait 2.1", "press MainMenuController.btnEvents play", "press BicycleSelection.btnEvent back");
		Assert.Equal ("MainMenu", Engine.scene);
		Do ("press MainMenuController.btnEvents play");
		BicycleSelection shop = Find<BicycleSelection> ();
		// With 5000 cash, the texts show the cash and bike 0's price of 0, and bike 0's first
		// property bar is filled to 0.2.
		Assert.Equal (new[] { "5000", "0" }, shop.texts.Select (t => t.text));
		Assert.Equal (0.2f, shop.bike_properties [0].GetComponent<Image> ().fillAmount);
		// Choosing bike 2 shows only that bike of the four, along with its buy button, its price
		// of 7000 and a 0.6 bar.
		Do ("press BicycleSelection.bikeSelectionEvents 2");
		Assert.Equal (new[] { false, false, true, false }, shop.bikes.Select (b => b.activeSelf));
		Assert.True (shop.btns [1].activeSelf);
		Assert.Equal ("7000", shop.texts [1].text);
		Assert.Equal (0.6f, shop.bike_properties [0].GetComponent<Image> ().fillAmount);
		// Since 5000 is less than 7000, the purchase opens the not-enough panel and saves no
		// change to cash.
		Do ("press BicycleSelection.btnEvent buy");
		Assert.True (shop.cash_not_enough.activeSelf);
		Assert.Equal (5000, PlayerPrefs.GetInt ("playerCash"));
		Do ("press BicycleSelection.btnEvent ok");
		Assert.False (shop.cash_not_enough.activeSelf);
		// Bike 1 then sells: 5000 minus its price leaves 2000, which is both saved and shown, and
		// the bike's lock and buy button hide.
		Do ("press BicycleSelection.bikeSelectionEvents 1", "press BicycleSelection.btnEvent buy");
		Assert.Equal (2000, PlayerPrefs.GetInt ("playerCash"));
		Assert.Equal ("2000", shop.texts [0].text);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockBike1"));
		Assert.False (shop.lock_bikes [1].activeSelf);
		Assert.False (shop.btns [1].activeSelf);
		Assert.NotEqual (0f, shop.GetComponent<TurnTableAnimation> ().turn_table.transform.eulerAngles.z);
		// Choosing the now-unlocked bike 1 and pressing play saves it as currentPlayer and moves
		// on to ModeSelection.
		Do ("press BicycleSelection.unlockBikeEvents 1", "press BicycleSelection.btnEvent play");
		Assert.Equal (1, PlayerPrefs.GetInt ("currentPlayer"));
		Assert.Equal ("ModeSelection", Engine.scene);
	}

	[Fact]
	public void Mode_choice_highlights_locks_and_opens_track_choice_for_free_ride () {
		ToModes ();
		ModeSelection modes = Find<ModeSelection> ();
		// Only the pressed mode takes its pressed sprite; mode 0 keeps its plain one.
		Do ("press ModeSelection.btnEvents 1");
		Assert.Equal (new[] { "mode0", "mode_pressed1" }, modes.mode_image.Select (i => i.sprite.name));
		Do ("press ModeSelection.btnEvents lock");
		Assert.True (modes.mode_lock_panel.activeSelf);
		Do ("press ModeSelection.btnEvents ok");
		Assert.False (modes.mode_lock_panel.activeSelf);
		Assert.True (modes.lock_btn.activeSelf);
		// A saved Level of 9 is enough to hide the lock button once a wait has passed.
		PlayerPrefs.SetInt ("Level", 9);
		Do ("wait 0.1");
		Assert.False (modes.lock_btn.activeSelf);
		// Return leads back to BicycleSelection. Then play, mode 1 and select save the mode and
		// open TrackSelection.
		Do ("press ModeSelection.btnEvents return");
		Assert.Equal ("BicycleSelection", Engine.scene);
		Do ("press BicycleSelection.btnEvent play", "press ModeSelection.btnEvents 1", "press ModeSelection.btnEvents select");
		Assert.Equal (1, PlayerPrefs.GetInt ("mode"));
		Assert.Equal ("TrackSelection", Engine.scene);
	}

	[Fact]
	public void Level_choice_shows_records_and_locks_from_the_saves () {
		// Level 1's saved record is 1 min 5 s and 2nd place, and Level 4 is the highest open
		// level.
		PlayerPrefs.SetInt ("Level", 4);
		PlayerPrefs.SetFloat ("LevelCompleteMinutes1", 1);
		PlayerPrefs.SetFloat ("LevelCompleteSeconds1", 5);
		PlayerPrefs.SetInt ("LevelCompletePosition1", 2);
		ToLevels ();
		LevelSelection menu = Find<LevelSelection> ();
		// Minutes and seconds are shown with two digits each.
		Assert.Equal ("01:05", menu.time_text [1].text);
		Assert.Equal ("2/1", menu.position_text [1].text);
		// The reward child shown matches the saved place: level 1 in 2nd place shows child 2, and
		// level 0, which has no save and so reads 0, shows child 0.
		Assert.True (menu.rewards [1].transform.GetChild (2).gameObject.activeSelf);
		Assert.True (menu.rewards [0].transform.GetChild (0).gameObject.activeSelf);
		// Lock and next-level marker: levels 0 to 4 open, 5 next, the rest locked.
		Assert.Equal (new[] { false, false, false, false, false, false, true, true, true, true }, menu.levels.Select (l => l.transform.GetChild (0).gameObject.activeSelf));
		Assert.Equal (new[] { false, false, false, false, false, true, false, false, false, false }, menu.levels.Select (l => l.transform.GetChild (1).gameObject.activeSelf));
		Assert.Equal (-38f, menu.content.GetComponent<RectTransform> ().anchoredPosition.y);
		// The highest open level is preselected with its pressed sprite.
		Assert.Equal ("level_pressed4", menu.level_image [4].sprite.name);
		// Choosing level 2 sets the static selected_level and moves the pressed sprite from level
		// 4 to level 2.
		Do ("press LevelSelection.selectedLevel 2");
		Assert.Equal (2, LevelSelection.selected_level);
		Assert.Equal (new[] { "level_pressed2", "level4" }, new[] { menu.level_image [2].sprite.name, menu.level_image [4].sprite.name });
		// Pressing a locked level opens its panel, and ok closes it.
		Do ("press LevelSelection.levelLocked");
		Assert.True (menu.level_locked_panel.activeSelf);
		Do ("press LevelSelection.btnEvent ok");
		Assert.False (menu.level_locked_panel.activeSelf);
		Do ("press LevelSelection.btnEvent select");
		Assert.Equal ("TrackSelection", Engine.scene);
		// From TrackSelection, return goes to LevelSelection, whose exit leads to ModeSelection.
		Do ("press TrackSelection.btnEvents return", "press LevelSelection.btnEvent exit");
		Assert.Equal ("ModeSelection", Engine.scene);
	}

	[Fact]
	public void Rewarded_video_grants_one_level_and_reopens_level_choice () {
		PlayerPrefs.SetInt ("Level", 3);
		ToLevels ();
		LevelRewardedVideo video = Find<LevelRewardedVideo> ();
		// Finishing the video raises Level from 3 to 4 and reloads level choice, so Find returns a
		// new instance.
		Do ("press LevelRewardedVideo.showVideo", "wait 1");
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));
		Assert.NotSame (video, Find<LevelRewardedVideo> ());
		// A completion reported twice still grants one level.
		Find<LevelRewardedVideo> ().onRewardedVideoComplete ();
		Assert.Equal (4, PlayerPrefs.GetInt ("Level"));
		video = Find<LevelRewardedVideo> ();
		// The not-available panel is switched on by hand so the test can check that the button
		// closes it.
		video.video_not_available.SetActive (true);
		Do ("press LevelRewardedVideo.btnEvent");
		Assert.False (video.video_not_available.activeSelf);
	}

	[Fact]
	public void Track_choice_highlights_and_saves_the_track_then_loads () {
		ToLevels ();
		// Pressing track 2 gives only that track the pressed sprite.
		Do ("press LevelSelection.btnEvent select", "press TrackSelection.btnEvents 2");
		Assert.Equal (new[] { "track0", "track1", "track_pressed2" }, Find<TrackSelection> ().mode_images.Select (i => i.sprite.name));
		// Select saves the track index and loads the LoadingScreen scene.
		Do ("press TrackSelection.btnEvents select");
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedTrack"));
		Assert.Equal ("LoadingScreen", Engine.scene);
	}

	[Fact]
	public void Loading_fills_the_bar_in_steps_and_opens_the_race_after_1_8_s () {
		ToLevels ();
		Do ("press LevelSelection.btnEvent select", "press TrackSelection.btnEvents select", "wait 0.9");
		// 0.9 s into loading, the bar is filled to 0.6 and the wheel has turned.
		Assert.Equal (0.6f, Find<LoadingScreen> ().GetComponent<Image> ().fillAmount);
		Assert.NotEqual (0f, Find<LoadingWheelAnimation> ().transform.eulerAngles.z);
		// The race opens after a total wait of more than 1.7 s and no more than 1.9 s.
		Do ("wait 0.8");
		Assert.Equal ("LoadingScreen", Engine.scene);
		Do ("wait 0.2");
		Assert.Equal ("GamePlay", Engine.scene);
	}

	[Fact]
	public void Race_counts_down_ranks_counts_laps_and_pays_the_winner () {
		// currentPlayer 2 picks the spawned bike. Level 4 on track 1 turns on only the second
		// track and places the player at child 4 of that track's spawn points, behind four
		// opponents.
		PlayerPrefs.SetInt ("currentPlayer", 2);
		PlayerPrefs.SetInt ("Level", 4);
		ToRace (4, 1);
		BicyclesSpawnManager spawn = Find<BicyclesSpawnManager> ();
		RaceManager race = Find<RaceManager> ();
		UIManager ui = Find<UIManager> ();
		Assert.Equal (new[] { false, true, false }, Find<TrackManager> ().tracks.Select (t => t.activeSelf));
		Assert.Equal ("Bicycle2(Clone)", spawn.player.name);
		Assert.Equal (4, spawn.opponents.transform.childCount);
		Assert.Equal (Find<TrackManager> ().spawnpoints [1].transform.GetChild (4).position, spawn.player.transform.position);
		// The camera starts at the body of the player's bike.
		Assert.Equal (spawn.player.GetComponentInChildren<Bicyclebody> ().transform.position, spawn.bike_camera.transform.position);
		// The countdown holds every brake, then releases them and starts the clock.
		Assert.True (race.ready_start.transform.GetChild (0).gameObject.activeSelf);
		Assert.True (spawn.player.GetComponent<controlHub> ().rearBrakeOn && spawn.opponents.GetComponentsInChildren<controlHub> ().All (h => h.rearBrakeOn));
		// Riding during the countdown leaves the player at the spawn point, because the brakes
		// still hold.
		Do ("ride 8");
		Assert.Equal (Find<TrackManager> ().spawnpoints [1].transform.GetChild (4).position, spawn.player.transform.position);
		Do ("wait 3");
		Assert.False (spawn.player.GetComponent<controlHub> ().rearBrakeOn || spawn.opponents.GetComponentsInChildren<controlHub> ().Any (h => h.rearBrakeOn));
		Assert.True (race.start_timer);
		// Two seconds after the start, the player is last of five and the clock reads "00 : 02",
		// with spaces around the colon.
		Do ("wait 2");
		Assert.Equal ("5/5", ui.position_text.text);
		Assert.Equal ("00 : 02", ui.time_text.text);
		// A lap ridden before the finish is armed 35 s in does not count.
		Do ("ride 8", "wait 1");
		// The lap completed after the finish is armed counts as lap 1 of 2 and puts the player
		// first.
		Assert.Equal ("1/2", ui.lap_text.text);
		Assert.Equal ("1/5", ui.position_text.text);
		// Riding backward shows the wrong-direction warning, and riding forward then completes lap
		// 2.
		Do ("wait 30", "ride -2");
		Assert.True (ui.wrong_direction.activeSelf);
		Do ("ride 2", "wait 1");
		Assert.Equal ("2/2", ui.lap_text.text);
		// Finishing first shows "You" in the top row and the first reward. It raises cash from 0
		// to 10000, saves place 1 and a time that matches the panel's text, and raises Level from
		// 4 to 5.
		Do ("ride 8", "wait 3");
		Assert.True (ui.LevelComplete.activeSelf);
		Assert.Equal ("You", ui.complete_positions.transform.GetChild (0).GetComponentInChildren<Text> ().text);
		Assert.True (ui.game_complete_reward.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (10000, PlayerPrefs.GetInt ("playerCash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompletePosition4"));
		Assert.Equal (ui.complete_level_text.text, PlayerPrefs.GetFloat ("LevelCompleteMinutes4").ToString ("00") + ":" + PlayerPrefs.GetFloat ("LevelCompleteSeconds4").ToString ("00"));
		Assert.Equal (5, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void Free_ride_has_no_opponents_or_clock_and_warns_the_wrong_way () {
		PlayerPrefs.SetInt ("currentPlayer", 1);
		ToModes ();
		// Mode 1 skips level choice; the two waits cover the loading and the start of the ride.
		Do ("press ModeSelection.btnEvents 1", "press ModeSelection.btnEvents select", "press TrackSelection.btnEvents select", "wait 1.9", "wait 4");
		BicyclesSpawnManager spawn = Find<BicyclesSpawnManager> ();
		UIManager ui = Find<UIManager> ();
		// Free ride spawns no opponents, puts the player at child 0 of track 0's spawn points,
		// shows the second gameplay UI and no clock text, and keeps every countdown child
		// inactive.
		Assert.Null (spawn.opponents);
		Assert.Equal ("Bicycle0(Clone)", spawn.player.name);
		Assert.Equal (Find<TrackManager> ().spawnpoints [0].transform.GetChild (0).position, spawn.player.transform.position);
		Assert.True (ui.gamePlay_mode2.activeSelf && !ui.gamePlay_mode1.activeSelf);
		Assert.Equal ("", ui.time_text.text);
		Assert.DoesNotContain (Find<RaceManager> ().ready_start.GetComponentsInChildren<Transform> ().Skip (1), t => t.gameObject.activeSelf);
		Do ("ride -2");
		Assert.True (ui.wrong_direction.activeSelf);
		Do ("ride 1");
		Assert.False (ui.wrong_direction.activeSelf);
	}

	[Fact]
	public void In_race_sound_mutes_and_unmutes_the_riders_bike () {
		ToRace ();
		// The wait passes the countdown; soundOff mutes the player's bike, and soundOn unmutes it.
		Do ("wait 3.5", "press LapManager.soundOff");
		AudioSource bike = Find<BicyclesSpawnManager> ().player.GetComponent<AudioSource> ();
		Assert.True (bike.mute);
		Do ("press LapManager.soundOn");
		Assert.False (bike.mute);
	}

	[Fact]
	public void Reset_erases_every_saved_preference () {
		PlayerPrefs.SetInt ("Level", 5);
		PlayerPrefs.SetFloat ("LevelCompleteSeconds0", 12);
		// Reset deletes every pref, so "show" prints the "prefs: " label with nothing after it
		// once the trailing newline is trimmed, and Level reads the default of 0.
		Do ("reset", "show");
		Assert.EndsWith ("prefs: ", output.ToString ().TrimEnd ('\r', '\n'));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void Gizmos_mark_each_waypoint_yellow_and_each_spawn_slot_red () {
		ToRace ();
		Do ("gizmos");
		// Only the output lines for drawn spheres are kept.
		string[] lines = output.ToString ().Split ('\n').Where (l => l.StartsWith ("sphere")).ToArray ();
		// On level 0, track 0, there are eight yellow spheres of radius 1 and six red ones of
		// radius 0.5, printed in Unity's Color.yellow and Color.red values.
		Assert.Equal (8, lines.Count (l => l.StartsWith ("sphere RGBA(1, 0.92, 0.016, 1) at") && l.EndsWith ("radius 1")));
		Assert.Equal (6, lines.Count (l => l.StartsWith ("sphere RGBA(1, 0, 0, 1) at") && l.EndsWith ("radius 0.5")));
		Assert.Contains ("sphere RGBA(1, 0.92, 0.016, 1) at (0, 0, 50) radius 1", lines);
	}
}
