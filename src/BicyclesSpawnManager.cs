/*
 * Builds a race from saved choices: the level comes from LevelSelection.selected_level, the track
 * from "selectedTrack", and "mode" decides the setup. In mode 0 an opponent group prefab chosen by
 * the level's opponent index is spawned; each child is placed on the matching spawn point and
 * given the track's waypoints and lap count, and the player takes the next spawn point. Any other
 * mode spawns only player_prefabs[0] with checkpoints off, and mode 1 also disables RaceManager.
 * Mute follows "sound" for every spawned audio source. The loop counter i is a field, so
 * spawnBikers hands the opponent count on to activeFinishPoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BicyclesSpawnManager : MonoBehaviour {

	public int level;
	public int track;

	public GameObject[] opponent_prefabs;

	public GameObject[] spawnpoints;

	public GameObject[] player_prefabs;
	public GameObject[] obstacles;

	public GameObject opponents;
	public GameObject bike_camera;

	public GameObject player;

	public int current_player;

	public GameObject waypoints;

	LevelManager level_manager;
	TrackManager track_manager;
	UIManager ui_manager;

	AudioSource[] audio_source;
	AudioSource[] audio_source1;

	/// <summary>
	/// After spawnBikers' loop this holds the opponent count, used as the player's spawn index and
	/// as the last position slot activeFinishPoint shows.
	/// </summary>
	int i;

	// Use this for initialization
	void Start () {

		track_manager = gameObject.GetComponent<TrackManager> ();
		level_manager = gameObject.GetComponent<LevelManager> ();
		ui_manager = gameObject.GetComponent<UIManager> ();

		level = LevelSelection.selected_level;
		track = PlayerPrefs.GetInt ("selectedTrack");
		track_manager.tracks [track].SetActive (true);

		if (PlayerPrefs.GetInt ("mode") == 0) {
			// Must run before spawnBikers, which reads opponents' children.
			opponents = Instantiate (opponent_prefabs [level_manager.levels[level].opponent]) as GameObject;
			ui_manager.gamePlay_mode1.SetActive (true);
			ui_manager.gamePlay_mode2.SetActive (false);
		}

		if(PlayerPrefs.GetInt("mode")==1)
		{
			gameObject.GetComponent<RaceManager> ().enabled = false;
			ui_manager.gamePlay_mode2.SetActive (true);
			ui_manager.gamePlay_mode1.SetActive (false);

		}

		spawnBikers ();
		
	}

	void spawnBikers () {
	
		if (PlayerPrefs.GetInt ("mode") == 0) {
			
			// Opponent child i goes to spawn child i; e.g. three opponents use spawn children 0, 1
			// and 2.
			for (i = 0; i < opponents.transform.childCount; i++) {
				opponents.transform.GetChild (i).gameObject.GetComponent<OpponentController> ().waypoint_container = track_manager.waypoints [track];
				opponents.transform.GetChild (i).gameObject.transform.position = track_manager.spawnpoints [track].transform.GetChild (i).gameObject.transform.position;
				opponents.transform.GetChild (i).gameObject.transform.rotation = track_manager.spawnpoints [track].transform.GetChild (i).gameObject.transform.rotation;
				opponents.transform.GetChild (i).gameObject.GetComponent<OpponentController> ().total_laps = level_manager.levels [level].laps;
				opponentSoundSetting (i);
			}

			waypoints = track_manager.waypoints [track];
			// After the loop i equals the opponent count, so with three opponents the player
			// spawns at spawn child 3; each track's spawn group needs one more child than there
			// are opponents.
			player = Instantiate (player_prefabs [PlayerPrefs.GetInt ("currentPlayer")], track_manager.spawnpoints [track].transform.GetChild (i).position, track_manager.spawnpoints [track].transform.GetChild (i).rotation) as GameObject;
			player.GetComponent<DirectionController> ().waypoint_container = waypoints;
			playerSoundSetting ();
			bike_camera.GetComponent<camSwitcher> ().cameraTarget = player.GetComponentInChildren<Bicyclebody>().transform;
			player.GetComponent<DirectionController> ().wrong_direction = gameObject.GetComponent<UIManager> ().wrong_direction;
			// The finish point is only armed 35 seconds after spawning.
			Invoke ("activeFinishPoint", 35f);
		}

		else
		{
			player = Instantiate (player_prefabs [0], track_manager.spawnpoints [track].transform.GetChild (0).position, track_manager.spawnpoints [track].transform.GetChild (0).rotation) as GameObject;
			player.GetComponent<DirectionController> ().waypoint_container = track_manager.waypoints [track];
			playerSoundSetting ();
			player.GetComponent<CheckPointController> ().enabled = false;
			bike_camera.GetComponent<camSwitcher> ().cameraTarget = player.GetComponentInChildren<Bicyclebody>().transform;

		}

	}



	/// <summary>
	/// Sets a fixed rotation for tracks 0 to 2 (other tracks keep theirs) and tags the point
	/// "Finish". It then shows slots 0 through i inclusive in both result lists, one per opponent
	/// plus the player; e.g. three opponents show slots 0 to 3.
	/// </summary>
	void activeFinishPoint()
	{
		int a=0;

		if (track == 0) {
			track_manager.finish_points [track].gameObject.GetComponent<Transform> ().eulerAngles = new Vector3(0f, 0f, 0f);
		}
		else if (track == 1) {
			track_manager.finish_points [track].gameObject.GetComponent<Transform> ().eulerAngles = new Vector3(0f, -260f, 0f);
				}
		else if (track == 2) {
			track_manager.finish_points [track].gameObject.GetComponent<Transform> ().eulerAngles = new Vector3(0f, -445f, 0f);
				}



		track_manager.finish_points [track].gameObject.tag = "Finish";
		for(; a<=i; a++)
		{
			ui_manager.complete_positions.transform.GetChild (a).gameObject.SetActive (true);
			ui_manager.fail_positions.transform.GetChild (a).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// "sound" 0 unmutes and 1 mutes; any other value leaves the sources as they are.
	/// playerSoundSetting applies the same rule.
	/// </summary>
	void opponentSoundSetting(int index)
	{
		audio_source1 = opponents.transform.GetChild (index).gameObject.GetComponentsInChildren<AudioSource> ();
		if(PlayerPrefs.GetInt("sound") == 0)
		{ 
			for(int a=0; a<audio_source1.Length; a++)
			{
				audio_source1 [a].mute = false;
			}
		}
		else if(PlayerPrefs.GetInt("sound")==1)
		{
			for(int a=0; a<audio_source1.Length; a++)
			{
				audio_source1 [a].mute = true;
			}
		}

	}

	void playerSoundSetting()
	{
		audio_source = player.GetComponentsInChildren<AudioSource> ();
		if(PlayerPrefs.GetInt("sound") == 0)
		{ 
			for(int a=0; a<audio_source.Length; a++)
			{
				audio_source [a].mute = false;
			}
		}
		else if(PlayerPrefs.GetInt("sound")==1)
		{
			for(int a=0; a<audio_source.Length; a++)
			{
				audio_source [a].mute = true;
			}
		}

	}

}
