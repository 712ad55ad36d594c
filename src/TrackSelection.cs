/*
 * Lets the player choose one of three tracks, highlights the choice and saves it as
 * "selectedTrack" before loading the loading screen. Start restores the saved choice and applies
 * the saved mute settings. Return goes back to mode or level selection depending on the saved
 * mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrackSelection : MonoBehaviour {

	public Image[] mode_images;
	public Sprite[] pressed_sprite;
	public Sprite[] unpressed_sprite;
	int selected_track;
	public AudioSource sound_source;
	public AudioSource music_source;
	public AudioClip button;


	// Use this for initialization
	void Start () {
		// Starts from the saved track, so pressing select first keeps it.
		selected_track = PlayerPrefs.GetInt ("selectedTrack");
		trackButtonSetting (selected_track);
		soundSetting ();
		musicSetting ();
	}

	public void btnEvents(string name){
		sound_source.PlayOneShot (button);
		// Names 0 to 2 each set the track and update the highlight; the choice stays only in
		// memory until select saves it.
		if (name == "0") {
			selected_track = 0;
			trackButtonSetting (selected_track);
		}
		if (name == "1") {
			selected_track = 1;
			trackButtonSetting (selected_track);
		}
		if (name == "2") {
			selected_track = 2;
			trackButtonSetting (selected_track);
		}
		if (name == "return") {
			// ModeSelection saves the chosen mode as "mode"; free ride goes back to the mode choice.
			if (PlayerPrefs.GetInt ("mode") == 1) {
				SceneManager.LoadScene ("ModeSelection");
			} else {
				SceneManager.LoadScene ("LevelSelection");
			}
		}
		if (name == "select") {
			PlayerPrefs.SetInt ("selectedTrack", selected_track);
			SceneManager.LoadScene ("LoadingScreen");
		}
	}

	/// <summary>
	/// Gives index val its pressed sprite and resets the rest; a saved value outside the image
	/// range leaves every button unpressed.
	/// </summary>
	private void trackButtonSetting(int val){
		for (int i = 0; i < mode_images.Length; i++) {
			if (i == val) {
				mode_images [i].sprite = pressed_sprite [i];
			} else {
				mode_images [i].sprite = unpressed_sprite [i];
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
