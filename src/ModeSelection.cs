/*
 * Lets the player pick mode 0 or mode 1, highlights the pick and saves it on select. Mode 1 goes
 * to track selection and any other value goes to level selection. The "lock" and "ok" buttons open
 * and close a lock panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModeSelection : MonoBehaviour {

	public Image[] mode_image;
	public Sprite[] pressed_sprite;
	public Sprite[] unpressed_sprite;
	/// <summary>
	/// Starts at 0 unless set in the inspector, so pressing select without picking a mode saves
	/// mode 0.
	/// </summary>
	public int selected_mode;
	public AudioSource sound_source;
	public AudioSource music_source;
	public AudioClip button;
	public GameObject lock_btn;
	public GameObject mode_lock_panel;


	// Use this for initialization
	void Start () {
		soundSetting ();
		musicSetting ();
	}
	
	// Update is called once per frame
	void Update () {
		// The lock button hides once the saved level reaches 9.
		if (PlayerPrefs.GetInt ("Level") >= 9) {
			lock_btn.SetActive (false);
		}

	}

	public void btnEvents(string name){
		sound_source.PlayOneShot (button);
		if (name == "0") {
			selected_mode = 0;
			modeSetting (0);
		}
		if (name == "1") {
			selected_mode = 1;
			modeSetting (1);
		}
		if (name == "return") {
			SceneManager.LoadScene ("BicycleSelection");
		}
		if (name == "select") {
			// Saved under "mode", which TrackSelection also reads when going back.
			PlayerPrefs.SetInt ("mode", selected_mode);
			if (selected_mode == 1) {
				SceneManager.LoadScene ("TrackSelection");
			} else {
				SceneManager.LoadScene ("LevelSelection");
			}
		}
		if (name == "lock") {
			mode_lock_panel.SetActive (true);
		}
		if (name == "ok") {
			mode_lock_panel.SetActive (false);
		}
	}

	/// <summary>
	/// Gives the pressed sprite to the chosen index and the unpressed sprite to every other, so
	/// both sprite arrays need at least as many entries as mode_image.
	/// </summary>
	private void modeSetting(int val){
		for (int i = 0; i < mode_image.Length; i++) {
			if (i == val) {
				mode_image [i].sprite = pressed_sprite [i];
			} else {
				mode_image [i].sprite = unpressed_sprite [i];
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
