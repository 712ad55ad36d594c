/*
 * Builds the level-select screen from saved player preferences. Start applies the mute settings
 * and fills each level's time, position text and reward icon from keys ending in the level index.
 * It then shows panel 0, scrolls the list to the saved "Level", highlights that level's button and
 * locks the levels after it. Button handlers play a click, record the chosen level in the static
 * selected_level, show the lock panel or load another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

	public GameObject[] levels;
	public GameObject[] panels;
	public GameObject[] rewards;
	public int[] total_laps;
	public Text[] time_text;
	public Text[] position_text;
	public Image[] level_image;
	public Sprite[] button_pressed_sprite;
	public Sprite[] button_unpressed_sprite;
	public GameObject level_locked_panel;
	public GameObject content;
	/// <summary>
	/// Static, so the value stays set across scene loads; both selectedLevel and
	/// levelButtonSelectedSprite write it.
	/// </summary>
	public static int selected_level;
	private int level;
	public AudioSource sound_source;
	public AudioSource music_source;
	public AudioClip button;

	// Use this for initialization
	void Start () {
		soundSetting ();
		musicSetting ();
		timeSetting ();
		positionSetting ();
		rewardSetting ();
		activatingPanel (0);
		level = 0;
		// Both calls read the same saved level, so the screen opens scrolled to the furthest level
		// reached with its button highlighted; a missing key reads as 0.
		currentLevelScreen (PlayerPrefs.GetInt ("Level"));
		levelButtonSelectedSprite (PlayerPrefs.GetInt ("Level"));
		levelSettings();
	}

	private void timeSetting(){
		for (int i = 0; i < time_text.Length; i++) {
			// Float format "00" rounds to a whole number and pads to two digits, so 3 minutes and
			// 7.6 seconds shows as 03:08; unsaved levels show 00:00.
			time_text [i].text = PlayerPrefs.GetFloat ("LevelCompleteMinutes" + i).ToString ("00") + ":" + PlayerPrefs.GetFloat ("LevelCompleteSeconds" + i).ToString ("00");
		}
	}

	private void positionSetting(){
		for (int i = 0; i < position_text.Length; i++) {
			position_text [i].text = PlayerPrefs.GetInt ("LevelCompletePosition" + i).ToString () + "/" + total_laps [i].ToString ();
		}
	}

	private void rewardSetting(){
		for (int i = 0; i < rewards.Length; i++) {
			// The saved position picks which child to switch on, so position 2 activates child 2;
			// with no saved value child 0 is shown.
			rewards [i].transform.GetChild (PlayerPrefs.GetInt ("LevelCompletePosition" + i)).gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Levels share scroll stops in pairs: level 5 falls in 4–5 and sets the content's y to -38
	/// while keeping x; values outside 0–9 leave the scroll where it is.
	/// </summary>
	private void currentLevelScreen(int level){
		if (level >= 0 && level <= 1) {
			content.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (content.GetComponent<RectTransform>().anchoredPosition.x, -1009f);
		} else if (level >= 2 && level <= 3) {
			content.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (content.GetComponent<RectTransform>().anchoredPosition.x, -523f);
		} else if (level >= 4 && level <= 5) {
			content.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (content.GetComponent<RectTransform>().anchoredPosition.x, -38f);
		} else if (level >= 6 && level <= 7) {
			content.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (content.GetComponent<RectTransform>().anchoredPosition.x, 445f);
		} else if (level >= 8 && level <= 9) {
			content.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (content.GetComponent<RectTransform>().anchoredPosition.x, 935f);
		}
	}

	private void levelSettings () {
		levelLockingUnlocking ("Level");
	}

	private void levelLockingUnlocking(string name){
		// With saved level 3, levels 0–3 hide both children, levels 4 onward show child 0, and
		// level 4 then swaps to child 1 only; saved values above 9 skip all changes.
		if (PlayerPrefs.GetInt (name) <= 9) {
			for (int i = 0; i <= PlayerPrefs.GetInt (name); i++) {
				levels [i].transform.GetChild (0).gameObject.SetActive (false);
				levels [i].transform.GetChild (1).gameObject.SetActive (false);
			}
			for (int i = PlayerPrefs.GetInt (name) + 1; i < levels.Length; i++) {
				levels [i].transform.GetChild (0).gameObject.SetActive (true);
				levels [i].transform.GetChild (1).gameObject.SetActive (false);
			}
			// Stops at 9, so with saved level 9 no later level gets its second child shown.
			if (PlayerPrefs.GetInt (name) + 1 <= 9) {
				levels [PlayerPrefs.GetInt (name) + 1].transform.GetChild (0).gameObject.SetActive (false);
				levels [PlayerPrefs.GetInt (name) + 1].transform.GetChild (1).gameObject.SetActive (true);
			}
		}
	}

	public void selectedLevel(int val){
		sound_source.PlayOneShot (button);
		selected_level = val;
		levelButtonSelectedSprite (selected_level);
	}

	private void levelButtonSelectedSprite(int val){
		for (int i = 0; i < level_image.Length; i++) {
			if (i == val) {
				selected_level = val;
				level_image [i].sprite = button_pressed_sprite [i];
			}else{
				level_image [i].sprite = button_unpressed_sprite [i];
			}
		}
	}

	public void levelLocked(){
		sound_source.PlayOneShot (button);
		level_locked_panel.SetActive (true);
	}

	/// <summary>
	/// The click plays for any name; names that match no check do nothing else.
	/// </summary>
	public void btnEvent(string name){
		sound_source.PlayOneShot (button);
		if (name == "ok") {
			level_locked_panel.SetActive (false);
		}
		if (name == "select") {
			SceneManager.LoadScene ("TrackSelection");
		}
		if (name == "exit") {
			SceneManager.LoadScene ("ModeSelection");
		}
	}

	private void activatingPanel(int val){
		for (int i = 0; i < panels.Length; i++) {
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				panels [i].SetActive (false);
			}
		}
	}

	private void musicSetting(){
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_source.mute = false;
		}else{
			music_source.mute = true;
		}
	}

	private void soundSetting(){
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_source.mute = false;
		}else{
			sound_source.mute = true;
		}
	}

}
