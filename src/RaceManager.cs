/*
 * Runs the race start. It brakes the player and every opponent child, then steps a countdown
 * through ready_start's children one second apart. After that it releases the brakes and sets
 * start_timer, which TimeManager reads to begin timing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceManager : MonoBehaviour {

	public bool raceStart;
	public int timer;
	public bool start_timer;
	public GameObject opponents;
	public GameObject player;
	public GameObject ready_start;

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("cycle", 1);
		start_timer = false;
		opponents = gameObject.GetComponent<BicyclesSpawnManager> ().opponents;
		player = gameObject.GetComponent<BicyclesSpawnManager> ().player;
		StopBicycles ();
		timer = 0;
		StartCoroutine ("startingRace");

	}

	IEnumerator startingRace () {
		activateCounting (0);
		yield return new WaitForSeconds (1f);
		activateCounting (1);
		yield return new WaitForSeconds (1f);
		activateCounting (2);
		yield return new WaitForSeconds (1f);
		activateCounting (3);
		for (int i = 0; i < opponents.transform.childCount; i++) {
			opponents.transform.GetChild (i).gameObject.GetComponent<controlHub> ().rearBrakeOn = false;
		}
		player.GetComponent<controlHub> ().rearBrakeOn = false;
		// Set in the same step that the brakes come off, so timing starts with movement, half a
		// second before the last countdown child appears.
		start_timer = true;
		yield return new WaitForSeconds (.5f);
		activateCounting (4);


	}

	/// <summary>
	/// Activates only child val and hides the rest; a value past the last child hides them all.
	/// </summary>
	private void activateCounting(int val){
		for (int i = 0; i < ready_start.transform.childCount; i++) {
			if (i == val) {
					ready_start.transform.GetChild (i).gameObject.SetActive (true);
			} else {
					ready_start.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	public void StopBicycles () {
		for (int i= 0; i < opponents.transform.childCount; i++){
			opponents.transform.GetChild (i).gameObject.GetComponent<controlHub> ().rearBrakeOn = true;
		}
		player.GetComponent<controlHub> ().rearBrakeOn = true;
	}

}
