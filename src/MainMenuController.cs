/*
 * Drives the main menu: panel switching, external links, scene changes and the sound and music
 * toggles. Start hides the remove-ads button when the plugin flag is set, shows panel 0 and
 * applies the saved audio settings. Update keeps hiding that button once the "RemoveAds" pref
 * becomes 1. Each button passes a name to btnEvents, which plays a click and then runs every
 * matching check in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {

	public GameObject remove_ad_btn;
	public GameObject[] panels;
	public Sprite[] music_on_off;
	public Sprite[] sound_on_off;
	public Sprite[] music_on_off_pressed;
	public Sprite[] sound_on_off_pressed;
	public Image music_image;
	public Image sound_image;
	public Button music_btn;
	public Button sound_btn;
	public AudioSource music_source;
	public AudioSource sound_source;
	public AudioClip button_clip;
	/// <summary>
	/// Shared SpriteState values whose pressedSprite is swapped before they are assigned back to
	/// the music and sound buttons.
	/// </summary>
	public SpriteState sprite1, sprite2;


	// Use this for initialization
	void Awake () {
	}

	void Start () {
		if (PluginsInitialization.isRemoveAds) {
			remove_ad_btn.SetActive (false);
		}
		activatingPanels (0);
		musicSetting ();
		soundSetting ();
	}

	void Update () {
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) {
			remove_ad_btn.SetActive (false);
		}
	}

	public void btnEvents(string name){
		sound_source.PlayOneShot (button_clip);
		if (name == "moreApps") {
			Application.OpenURL (ConsoliAds.Instance.MoreFunURL ());
		}
		if (name == "rateUs") {
			Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
			// Records that the rate link was opened.
			PlayerPrefs.SetInt ("rated", 1);
		}
		if (name == "settings") {
			activatingPanels (1);
		}
		if (name == "exit") {
			activatingPanels (2);
		}
		if (name == "play") {
			SceneManager.LoadScene ("BicycleSelection");
		}
		if (name == "quit") {
			Application.Quit ();
		}
		if (name == "cross") {
			activatingPanels (0);
		}
		if (name == "1") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.studio.game.one");
		}
		if (name == "2") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.studio.game.two");
		}
		if (name == "3") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.studio.game.three");
		}
		if (name == "home") {
			activatingPanels (0);
		}
		// Toggles the saved value between 0 and 1; 0 means on, so a missing key starts with sound
		// enabled.
		if (name == "sound") {
			if (PlayerPrefs.GetInt ("sound") == 0) {
				PlayerPrefs.SetInt ("sound", 1);
				soundSetting ();
			} else {
				PlayerPrefs.SetInt ("sound", 0);
				soundSetting ();
			}
		}
		if (name == "music") {
			if (PlayerPrefs.GetInt ("music") == 0) {
				PlayerPrefs.SetInt ("music", 1);
				musicSetting ();
			} else {
				PlayerPrefs.SetInt ("music", 0);
				musicSetting ();
			}
		}

	}

	private void activatingPanels(int val){
		for (int i = 0; i <panels.Length; i++) {
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				panels [i].SetActive (false);
			}
		}
	}

	private void musicSetting(){
		// The pref value indexes the sprite arrays directly, so each array needs entries 0 and 1
		// and the pref has to stay 0 or 1, as the toggles in btnEvents keep it.
		music_image.sprite = music_on_off [PlayerPrefs.GetInt ("music")];
		sprite1.pressedSprite = music_on_off_pressed [PlayerPrefs.GetInt ("music")];
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_source.mute = false;
		}else{
			music_source.mute = true;
		}
		// Reassigned after pressedSprite changes so the button uses the updated pressed image.
		music_btn.spriteState = sprite1;
	}

	private void soundSetting(){
		sound_image.sprite = sound_on_off [PlayerPrefs.GetInt ("sound")];
		sprite2.pressedSprite = sound_on_off_pressed [PlayerPrefs.GetInt ("sound")];
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_source.mute = false;
		}else{
			sound_source.mute = true;
		}
		sound_btn.spriteState = sprite2;
	}

}
