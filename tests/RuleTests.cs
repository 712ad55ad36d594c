/*
 * Races level 0 on track 0, starting the finishing ride at chosen times so the player's place
 * among the opponents is fixed. It then checks the cash paid, the saved best place, the unlocked
 * Level and the result panel shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The race's rules for places, rewards and saved progress.
/// </summary>
public class RuleTests : Game {

	// Level 0 on track 0: its three opponents cross the line about 42.3, 44.4 and 46.7 s in.
	[Theory]
	[InlineData (42.5f, 2, 7000)]
	[InlineData (44.7f, 3, 5000)]
	[InlineData (47.5f, 4, 0)]
	public void Place_sets_the_reward_or_the_fail_and_a_worse_place_keeps_the_best (float ride_at, int place, int reward) {
		// Best place is saved as 1, so a worse finish must leave it at 1. At 42.5 s the player is
		// 2nd and earns 7000, at 44.7 s 3rd for 5000, and at 47.5 s 4th, which shows the fail
		// panel, pays nothing and leaves Level at 0.
		PlayerPrefs.SetInt ("LevelCompletePosition0", 1);
		ToRace ();
		UIManager ui = Find<UIManager> ();
		Do ("wait " + ride_at, "ride 8", "wait 3");
		Assert.Equal (reward, PlayerPrefs.GetInt ("playerCash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompletePosition0"));
		Assert.Equal (place <= 3, ui.LevelComplete.activeSelf);
		Assert.Equal (place > 3, ui.LevelFail.activeSelf);
		Assert.Equal (place > 3 ? 0 : 1, PlayerPrefs.GetInt ("Level"));
		// The player's row sits at index place minus 1: green in the complete list, red in the
		// fail list.
		GameObject row = (place <= 3 ? ui.complete_positions : ui.fail_positions).transform.GetChild (place - 1).gameObject;
		Assert.Equal ("You", row.GetComponentInChildren<Text> ().text);
		Assert.Equal (place <= 3 ? "green" : "red", row.GetComponentInChildren<Image> ().sprite.name);
		if (place <= 3) Assert.True (ui.game_complete_reward.transform.GetChild (place - 1).gameObject.activeSelf);
	}

	[Fact]
	public void Replaying_a_lower_level_keeps_progress_and_a_better_place_replaces_the_best () {
		// Level 3 is above the replayed level 0, so it stays at 3. Riding at 36 s beats every
		// opponent, which replaces the saved 3rd place with 1st and pays 10000.
		PlayerPrefs.SetInt ("Level", 3);
		PlayerPrefs.SetInt ("LevelCompletePosition0", 3);
		ToRace ();
		Do ("wait 36", "ride 8", "wait 3");
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCompletePosition0"));
		Assert.Equal (10000, PlayerPrefs.GetInt ("playerCash"));
	}
}
