/*
 * Checks values that one scene saves and another reads, and the edge values of cash, level and
 * time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Settings and records that one scene saves and another reads, and the edges of cash, level and
/// time, each seen from the host's scenes.
/// </summary>
public class SettingTests : Game {

	[Fact]
	public void Menus_buy_with_equal_cash_unlock_free_ride_past_level_9_and_keep_the_mode_and_track () {
		// A cash total equal to bike 1's price lets the purchase succeed and leaves 0. Level 10
		// hides the free-ride lock, and the saved track 2 survives a return from track choice,
		// which in free ride leads back to ModeSelection.
		PlayerPrefs.SetInt ("playerCash", 3000);
		PlayerPrefs.SetInt ("Level", 10);
		PlayerPrefs.SetInt ("selectedTrack", 2);
		Do ("wait 2.1", "press MainMenuController.btnEvents play", "press BicycleSelection.bikeSelectionEvents 1", "press BicycleSelection.btnEvent buy");
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockBike1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("playerCash"));
		Do ("press BicycleSelection.btnEvent play");
		Assert.False (Find<ModeSelection> ().lock_btn.activeSelf);
		Do ("press ModeSelection.btnEvents 1", "press ModeSelection.btnEvents select", "press TrackSelection.btnEvents return");
		Assert.Equal ("ModeSelection", Engine.scene);
		Do ("press ModeSelection.btnEvents 1", "press ModeSelection.btnEvents select", "press TrackSelection.btnEvents select");
		Assert.Equal (2, PlayerPrefs.GetInt ("selectedTrack"));
	}

	[Fact]
	public void Race_mutes_bikes_with_sound_off_keeps_a_record_under_a_minute_and_asks_no_rating_once_rated () {
		// With sound saved as 1, the player and every opponent start muted. The saved 20 s best
		// time stays, because this race runs past 36 s, and "rated" keeps the rating panel closed.
		PlayerPrefs.SetInt ("sound", 1);
		PlayerPrefs.SetInt ("rated", 1);
		PlayerPrefs.SetInt ("Level", 2);
		PlayerPrefs.SetFloat ("LevelCompleteSeconds2", 20);
		ToRace (2);
		BicyclesSpawnManager spawn = Find<BicyclesSpawnManager> ();
		Assert.True (spawn.player.GetComponent<AudioSource> ().mute);
		Assert.True (spawn.opponents.GetComponentsInChildren<AudioSource> ().All (a => a.mute));
		Do ("wait 36", "ride 8", "wait 3");
		Assert.True (Find<UIManager> ().LevelComplete.activeSelf);
		Assert.False (Find<UIManager> ().rate_us_panel.activeSelf);
		Assert.Equal (20f, PlayerPrefs.GetFloat ("LevelCompleteSeconds2"));
	}
}
