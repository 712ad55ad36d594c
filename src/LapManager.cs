/*
 * Counts the player's laps and ends the race. Start shows "1/laps"; three seconds later getPlayer
 * takes the player from BicyclesSpawnManager and, if it exists, polls lapInfo every 0.5 s after 2
 * s. Each finish_check raised by DirectionController adds a lap, and at the level's lap count the
 * place is OpponentController.lap_counter_check + 1: places 1 to 3 lead to levelComplete, others
 * to levelFail. Both paths fill the result panels, stop the bicycles and reset lap_counter_check
 * to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LapManager : MonoBehaviour {

	LevelManager level_manager;
	BicyclesSpawnManager bicycle_spawn_manager;

	GameObject player;
	GameObject enemy;

	DirectionController direction_controller;
	UIManager ui_manager;

	public UIController ui_controller;

	int laps;

	int player_position;

	public Sprite green_image;
	public Sprite green_image_position;
	public Sprite red_image;
	public Sprite red_image_position;

	Text lap_text;

	int lap_counter;

	public GameObject position_manager;

	public AudioSource music_source;
	AudioSource[] audio_source;
	AudioSource[] audio_source1;

	public AudioClip level_complete_clip;
	public AudioClip level_fail_clip;
	public AudioClip yahoo_clip;

	GameObject changing_sprite;

	PositionManager bike_position;

	int player_current_position;

	// Use this for initialization
	void Start () {
	
		level_manager = gameObject.GetComponentInParent<LevelManager> ();
		bicycle_spawn_manager = gameObject.GetComponentInParent<BicyclesSpawnManager> ();
		ui_manager = gameObject.GetComponentInParent<UIManager> ();

		lap_counter = 0;

		lapSetting ();

		Invoke ("getPlayer", 3);
	}

	/// <summary>
	/// finish_check is cleared here after being counted, so each crossing adds one lap; the text
	/// shows the lap in progress, e.g. "2/3" after the first crossing.
	/// </summary>
	void lapInfo(){
		if (direction_controller.finish_check) {
			direction_controller.lap_counter = 0;
			lap_counter = lap_counter + 1;
			lap_text.text = (lap_counter+1).ToString () + "/" + laps.ToString ();
			direction_controller.finish_check = false;
		}

		if(lap_counter == laps) {
			// Stops the repeating poll so the end code runs once; it also cancels any other
			// pending Invoke on this component.
			CancelInvoke();
			bicycle_spawn_manager.player.GetComponent<DirectionController>().enabled=false;
			bicycle_spawn_manager.player.GetComponent<CheckPointController>().enabled=false;
			// E.g. lap_counter_check 0 gives 1st place, 2 gives 3rd, and 3 or more fails.
			if(OpponentController.lap_counter_check+1 <= 3)
			{
				player_current_position = OpponentController.lap_counter_check+1;
				levelComplete ();
			}
			else
			{
				player_current_position = OpponentController.lap_counter_check+1;
				levelFail ();
			}
		}
	}

	void getPlayer(){

		player = bicycle_spawn_manager.player;
		enemy = bicycle_spawn_manager.opponents;

		if (player != null) {
			direction_controller = player.GetComponent<DirectionController> (); 

			InvokeRepeating ("lapInfo", 2, 0.5f);
		}
	}

	void levelComplete()
	{
		player_position = player_current_position;


		// Place p lights child p-1 of complete_positions, a slot made visible by
		// activeFinishPoint.
		changing_sprite = ui_manager.complete_positions.transform.GetChild (player_position - 1).gameObject;
		changing_sprite.transform.GetChild (0).gameObject.GetComponent<Image>().sprite = green_image;
		changing_sprite.transform.GetChild (1).gameObject.GetComponent<Image>().sprite = green_image_position;
		changing_sprite.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().text = "You";
		ui_manager.game_complete_reward.transform.GetChild (player_position - 1).gameObject.SetActive (true);

		ui_manager.buttons_control.SetActive (false);
		ui_manager.tilt_control.SetActive (false);
		ui_manager.gamePlay_mode1.SetActive (false);
		ui_manager.gamePlay_mode2.SetActive (false);




		// Reward by place: 1st adds 10000, 2nd 7000, 3rd 5000.
		if(player_position == 1)
		{
			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") + 10000);
		}
		else if(player_position == 2)
		{
			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") + 7000);
		}
		else if(player_position == 3)
		{
			PlayerPrefs.SetInt ("playerCash", PlayerPrefs.GetInt ("playerCash") + 5000);
		}

		if(PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt("Level")==6)
		{
			if(PlayerPrefs.GetInt("rated")==0)
			{
				ui_controller.activatingPanel (3);
			}
		}
		ui_manager.cash_text.text = PlayerPrefs.GetInt ("playerCash").ToString ();


		music_source.mute = true;

		gameObject.GetComponentInParent<RaceManager> ().StopBicycles ();
		gameObject.GetComponentInParent<RaceManager> ().start_timer = false;

		ui_manager.complete_level_text.text = gameObject.GetComponentInParent<TimeManager> ().minutes.ToString ("00") + ":" + gameObject.GetComponentInParent<TimeManager> ().seconds.ToString ("00");

		levelSelectionScreenSetting ();
		gameObject.GetComponent<AudioSource>().PlayOneShot (yahoo_clip);
		// activeLevelComplete runs 2 seconds later, after the cheer clip.
		Invoke ("activeLevelComplete", 2);
	}

	/// <summary>
	/// Keeps the best time per level by comparing minutes, then seconds only on equal minutes; e.g.
	/// a stored 2:10 is replaced by 2:05 but not by 3:00. The stored place keeps the lowest number,
	/// with 0 read as unset.
	/// </summary>
	void levelSelectionScreenSetting()
	{
		// A stored 0 minutes and 0 seconds is read as no record yet.
		if (PlayerPrefs.GetFloat ("LevelCompleteMinutes" + LevelSelection.selected_level) == 0 && PlayerPrefs.GetFloat ("LevelCompleteSeconds" + LevelSelection.selected_level) == 0) {
			PlayerPrefs.SetFloat ("LevelCompleteMinutes" + LevelSelection.selected_level, gameObject.GetComponentInParent<TimeManager> ().minutes);
			PlayerPrefs.SetFloat ("LevelCompleteSeconds" + LevelSelection.selected_level, gameObject.GetComponentInParent<TimeManager> ().seconds);
		} else {
			if (PlayerPrefs.GetFloat ("LevelCompleteMinutes" + LevelSelection.selected_level) == gameObject.GetComponentInParent<TimeManager> ().minutes) {
				if (gameObject.GetComponentInParent<TimeManager> ().seconds < PlayerPrefs.GetFloat ("LevelCompleteSeconds" + LevelSelection.selected_level)) {
					PlayerPrefs.SetFloat ("LevelCompleteMinutes" + LevelSelection.selected_level, gameObject.GetComponentInParent<TimeManager> ().minutes);
					PlayerPrefs.SetFloat ("LevelCompleteSeconds" + LevelSelection.selected_level, gameObject.GetComponentInParent<TimeManager> ().seconds);
				}
			} else if (gameObject.GetComponentInParent<TimeManager> ().minutes < PlayerPrefs.GetFloat ("LevelCompleteMinutes" + LevelSelection.selected_level)) {
				PlayerPrefs.SetFloat ("LevelCompleteMinutes" + LevelSelection.selected_level, gameObject.GetComponentInParent<TimeManager> ().minutes);
				PlayerPrefs.SetFloat ("LevelCompleteSeconds" + LevelSelection.selected_level, gameObject.GetComponentInParent<TimeManager> ().seconds);
			}
		}

		if (PlayerPrefs.GetInt ("LevelCompletePosition" + LevelSelection.selected_level) == 0) {
			PlayerPrefs.SetInt ("LevelCompletePosition" + LevelSelection.selected_level, player_position);
		} else if (player_position < PlayerPrefs.GetInt ("LevelCompletePosition" + LevelSelection.selected_level)) {
			PlayerPrefs.SetInt ("LevelCompletePosition" + LevelSelection.selected_level, player_position);
		}

	}

	/// <summary>
	/// Raises "Level" only when the finished level is the highest reached, so replays of earlier
	/// levels unlock nothing. Levels below 9 show LevelComplete; 9 and above show the game-complete
	/// panel.
	/// </summary>
	void activeLevelComplete()
	{
		if (PlayerPrefs.GetInt ("Level") == LevelSelection.selected_level) {
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
		}

		if(PlayerPrefs.GetInt("music") == 0)
		{
			gameObject.GetComponent<AudioSource> ().PlayOneShot (level_complete_clip);
		}

		if(LevelSelection.selected_level<9)
		{
			ui_manager.LevelComplete.SetActive (true);
		}
		else
		{
			ui_manager.game_complete_panel.SetActive (true);
		}

		if(LevelSelection.selected_level == 2 || LevelSelection.selected_level == 5)
		{
			if(PlayerPrefs.GetInt("rated") == 0)
			{
				ui_manager.rate_us_panel.SetActive (true);
			}

		}


		OpponentController.lap_counter_check = 0;
	}

	public void levelFail()
	{
		player_position = player_current_position;

		gameObject.GetComponentInParent<RaceManager> ().start_timer = false;

		music_source.mute = true;
		ui_manager.LevelFail.SetActive (true);
		ui_manager.buttons_control.SetActive (false);
		ui_manager.tilt_control.SetActive (false);
		ui_manager.gamePlay_mode1.SetActive (false);
		ui_manager.gamePlay_mode2.SetActive (false);

		ui_manager.fail_level_text.text = gameObject.GetComponentInParent<TimeManager> ().minutes.ToString ("00") + ":" + gameObject.GetComponentInParent<TimeManager> ().seconds.ToString ("00");

		// Place p uses fail slot p-1, so fail_positions needs at least p children; e.g. place 5
		// uses child 4.
		changing_sprite = ui_manager.fail_positions.transform.GetChild (player_position - 1).gameObject;
		changing_sprite.transform.GetChild (0).gameObject.GetComponent<Image>().sprite = red_image;
		changing_sprite.transform.GetChild (1).gameObject.GetComponent<Image>().sprite = red_image_position;
		changing_sprite.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject.GetComponent<Text>().text = "You";

		if(LevelSelection.selected_level == 2 || LevelSelection.selected_level == 5)
		{
			if(PlayerPrefs.GetInt("rated") == 0)
			{
				ui_manager.rate_us_panel.SetActive (true);
			}

		}


		if(PlayerPrefs.GetInt("music") == 0)
		{
			gameObject.GetComponent<AudioSource> ().PlayOneShot (level_fail_clip);
		}
		ui_manager.fail_cash_text.text = PlayerPrefs.GetInt ("playerCash").ToString ();
		OpponentController.lap_counter_check = 0;

		gameObject.GetComponentInParent<RaceManager> ().StopBicycles ();
	}


	/// <summary>
	/// Uses player, so it only works after getPlayer has run; soundOn unmutes the same sources.
	/// </summary>
	public void soundOff()
	{
		audio_source = player.GetComponentsInChildren<AudioSource> ();
		for(int a=0; a<audio_source.Length; a++)
		{
			audio_source [a].mute = true;
		}

	}

	public void soundOn()
	{
		audio_source = player.GetComponentsInChildren<AudioSource> ();
		for(int a=0; a<audio_source.Length; a++)
		{
			audio_source [a].mute = false;
		}

	}

	/// <summary>
	/// Needs level_manager set first, since it indexes levels by the selected level.
	/// </summary>
	void lapSetting()
	{
		laps = level_manager.levels [LevelSelection.selected_level].laps;
		lap_text = gameObject.GetComponentInParent<UIManager> ().lap_text;
		lap_text.text = (lap_counter+1).ToString () + "/" + laps.ToString ();
	}
}
