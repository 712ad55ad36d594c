/*
 * Runs a bike-selection screen whose state lives in PlayerPrefs. Start reveals each bike whose
 * "unlockBike"+index flag is 1, shows the stored "currentPlayer" bike with the cash and its price,
 * and applies the stored mute flags. Clicking a bike tile highlights it and shows that bike with
 * its price and stat bars. "buy" charges "playerCash" and unlocks the bike on display, and "play"
 * saves it as "currentPlayer" and loads ModeSelection. The bike on display is the active entry in
 * bikes: activatingBike switches on only the chosen index, and btnEvent finds it again by scanning
 * activeSelf.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class BicycleSelection : MonoBehaviour {

	public GameObject[] bikes;
	public GameObject[] bike_properties;
	public GameObject[] lock_bikes;
	/// <summary>
	/// btns[1] is shown while the displayed bike is locked and hidden once it is bought; btns[0] is
	/// shown for unlocked bikes.
	/// </summary>
	public GameObject[] btns;
	public Image[] vehicle_image;
	public Sprite[] pressed_sprite;
	public Sprite[] unpressed_sprite;

	public GameObject cash_not_enough;

	public Text[] texts;

	/// <summary>
	/// Indexed by bike number, like bikes, lock_bikes and bike_selection_btns, so all these arrays
	/// need matching lengths.
	/// </summary>
	public int[] bike_prices;

	public Button[] bike_selection_btns;

	public int current_player;

	public AudioSource music_source;
	public AudioSource sound_source;

	public AudioClip button;

	float fill_amount_value;

	int active_index;


	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetInt("cycle")==1){
			
		}
		current_player = 0;
		// Bike 0 is marked unlocked on every start, before vehicleSetting reads the flags, so at
		// least one bike is always usable.
		PlayerPrefs.SetInt("unlockBike"+0, 1);

		vehicleSetting ();

		selectedBikeSprite (PlayerPrefs.GetInt ("currentPlayer"));

		cashSetting ();

		soundSetting ();
		musicSetting ();


	}

	/// <summary>
	/// Handler for a locked bike's tile: values 0 to 3 all reach lockBikeFunction, while any other
	/// value only changes the highlight.
	/// </summary>
	public void bikeSelectionEvents(int val)
	{
		sound_source.PlayOneShot (button);
		selectedBikeSprite (val);

		if (val == 0) {
			lockBikeFunction (val);
		} else if (val == 1) {
			lockBikeFunction (val);
		} else if (val == 2) {
			lockBikeFunction (val);
		} else if (val == 3) {
			lockBikeFunction (val);
		} 

	}

	/// <summary>
	/// Handler for an unlocked bike's tile, with the same 0 to 3 range as bikeSelectionEvents.
	/// </summary>
	public void unlockBikeEvents(int val)
	{
		sound_source.PlayOneShot (button);
		selectedBikeSprite (val);

		if (val == 0) {
			unlockBikeFunction (val);
		} else if (val == 1) {
			unlockBikeFunction (val);
		} else if (val == 2) {
			unlockBikeFunction (val);
		} else if (val == 3) {
			unlockBikeFunction (val);
		} 

	}

	public void btnEvent(string name)
	{
		sound_source.PlayOneShot (button);

		if(name == "buy")
		{
			// Leaves active_index at the last active bike; if none is active it keeps its previous
			// value, which starts at 0.
			for(int a=0; a<bikes.Length; a++)
			{
				if(bikes[a].activeSelf)
				{
					active_index = a;
				}
			}
			// Cash equal to the price is enough.
			if(PlayerPrefs.GetInt("playerCash") >= bike_prices[active_index])
			{
				// Cash equal to the price leaves 0: e.g. 5000 cash and a 5000 price store 0 and
				// unlock the bike.
				PlayerPrefs.SetInt("playerCash", PlayerPrefs.GetInt("playerCash")-bike_prices[active_index]);
				texts[0].text = PlayerPrefs.GetInt("playerCash").ToString();
				// Persisting the flag lets vehicleSetting hide this bike's lock on later visits.
				PlayerPrefs.SetInt("unlockBike"+active_index, 1);
				lock_bikes[active_index].SetActive(false);
				btns[1].SetActive(false);
				btns[0].SetActive(true);
			}
			else
			{
				cash_not_enough.SetActive(true);
			}
		}
		else if(name == "play")
		{
			for(int a=0; a<bikes.Length; a++)
			{
				if(bikes[a].activeSelf)
				{
					current_player = a;
					// BicyclesSpawnManager reads "currentPlayer" to pick the player prefab for the
					// race.
					PlayerPrefs.SetInt("currentPlayer", current_player);
					SceneManager.LoadScene("ModeSelection");
				}
			}
		}
		else if(name == "back")
		{
			SceneManager.LoadScene("MainMenu");
		}
		else if(name == "ok")
		{
			cash_not_enough.SetActive(false);
		}

	}

	void unlockBikeFunction(int val)
	{
		btns[0].SetActive(true);
		btns[1].SetActive(false);
		texts[1].text = bike_prices[val].ToString();

		activatingBike (val);
		bikeProperties (val);

		bike_selection_btns [val].Select ();


	}

	void lockBikeFunction(int val)
	{
		btns[1].SetActive(true);
		texts[1].text = bike_prices[val].ToString();

		activatingBike (val);
		bikeProperties (val);

	}

	/// <summary>
	/// Shows only bike val. The stat bars and selected button set in this loop follow the stored
	/// "currentPlayer", so callers call bikeProperties(val) afterwards to show the bars for val.
	/// </summary>
	void activatingBike(int val)
	{
		for(int a=0; a<bikes.Length; a++)
		{
			if(a == val)
			{
				bikes[a].SetActive(true);
				bikeProperties(PlayerPrefs.GetInt("currentPlayer"));
				bike_selection_btns[PlayerPrefs.GetInt("currentPlayer")].Select();

			}
			else
			{
				bikes[a].SetActive(false);
			}
		}

	}

	/// <summary>
	/// Hides the lock overlay of every unlocked bike, then displays the stored "currentPlayer"
	/// bike.
	/// </summary>
	void vehicleSetting()
	{
		for(int a=0; a<bikes.Length; a++)
		{
			if (PlayerPrefs.GetInt ("unlockBike" + a) == 1) 
			{
				lock_bikes [a].SetActive (false);
				btns [0].SetActive (true);

			} 
		}

		activatingBike (PlayerPrefs.GetInt("currentPlayer"));
	}

	void cashSetting()
	{
		texts [0].text = PlayerPrefs.GetInt ("playerCash").ToString ();
		texts [1].text = bike_prices [PlayerPrefs.GetInt ("currentPlayer")].ToString();
	}

	/// <summary>
	/// Gives image val its pressed sprite and every other image its unpressed one; e.g. val 2 with
	/// four images presses image 2 only.
	/// </summary>
	void selectedBikeSprite(int val)
	{
		for(int a=0; a<vehicle_image.Length; a++)
		{
			if(a == val)
			{
				vehicle_image[a].sprite = pressed_sprite[a];
			}
			else
			{
				vehicle_image[a].sprite = unpressed_sprite[a];
			}
		}
	}

	/// <summary>
	/// Each bar starts at the bike's base value and rises by 0.03 per bar; e.g. bike 1 with three
	/// bars gives 0.30, 0.33 and 0.36. A value outside 0 to 3 leaves the bars as they are.
	/// </summary>
	void bikeProperties(int val)
	{
		if(val == 0)
		{
			fill_amount_value = 0.20f;
			for(int a=0; a<bike_properties.Length; a++)
			{
				bike_properties[a].GetComponent<Image> ().fillAmount = fill_amount_value;
				fill_amount_value = fill_amount_value + 0.03f;
			}
		}
		else if(val == 1)
		{
			fill_amount_value = 0.30f;
			for(int a=0; a<bike_properties.Length; a++)
			{
				bike_properties[a].GetComponent<Image> ().fillAmount = fill_amount_value;
				fill_amount_value = fill_amount_value + 0.03f;
			}
		}
		else if(val == 2)
		{
			fill_amount_value = 0.60f;
			for(int a=0; a<bike_properties.Length; a++)
			{
				bike_properties[a].GetComponent<Image> ().fillAmount = fill_amount_value;
				fill_amount_value = fill_amount_value + 0.03f;
			}
		}
		else if(val == 3)
		{
			fill_amount_value = 0.90f;
			for(int a=0; a<bike_properties.Length; a++)
			{
				bike_properties[a].GetComponent<Image> ().fillAmount = fill_amount_value;
				fill_amount_value = fill_amount_value + 0.03f;
			}
		}
	}

	/// <summary>
	/// A stored 0 unmutes; any other value, including a missing key read as 0 by default, is
	/// handled by the same rule.
	/// </summary>
	void musicSetting()
	{
		if(PlayerPrefs.GetInt("music") == 0)
		{
			music_source.mute = false;
		}
		else
		{
			music_source.mute = true;
		}
	}

	void soundSetting()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		{
			sound_source.mute = false;
		}
		else
		{
			sound_source.mute = true;
		}
	}


}
