/*
 * Shows the player's race position. Three seconds after start it puts each opponent child and the
 * player into one array. Every 0.1 s it then re-sorts them by checkpoint counter and writes the
 * rank over the racer count to the UI text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PositionManager : MonoBehaviour {

	public GameObject player;
	public GameObject enemy;
	public GameObject[] bicycle_positioning;
	public GameObject[] bicycle_new_positions;
	public int current_position;
	public GameObject new_position;
	private Text position_text;
	private int curr;
	private int i, j, size;
	private int total_waypoint;
	private int total_count;
	private bool check_position;

	// Use this for initialization
	void Start () {
		total_count = 0;
		i = 0;
		position_text = gameObject.GetComponentInParent<UIManager> ().position_text;
		Invoke ("getObjects", 3f);
     }

	IEnumerator setPosition(){
		// The sort is stable, so ties keep array order with the player last: opponents at 7, 5, 2
		// and the player at 5 sort to 7, 5, 5 (player), 2, giving "3/4".
		bicycle_new_positions = bicycle_positioning.OrderByDescending (bicycle => bicycle.GetComponent<CheckPointController> ().getCounter ()).ToArray ();
		for (int i = 0; i < bicycle_new_positions.Length; i++) {
			if (bicycle_new_positions [i].GetComponent<DirectionController> ()) {
				current_position = (i + 1);
                position_text.text = current_position.ToString() + "/" + total_count.ToString();
			}
		}
		yield return new WaitForSeconds (.1f);
		// Starting itself again keeps the refresh going every 0.1 s.
		StartCoroutine ("setPosition");
	}

	private void getObjects(){
		player = gameObject.GetComponentInParent<BicyclesSpawnManager> ().player;
		enemy = gameObject.GetComponentInParent<BicyclesSpawnManager>().opponents;
		if (player != null && enemy!= null) {
			size = enemy.transform.childCount + 1;
			bicycle_positioning = new GameObject[size];
			bicycle_new_positions = new GameObject[size];
			for (i = 0; i < enemy.transform.childCount; i++) {
				total_count = total_count + 1;
				bicycle_positioning [i] = enemy.transform.GetChild (i).gameObject;
			}
			// The loop leaves the field i at the child count, which is the last free slot.
			bicycle_positioning [i] = player;
			total_count = total_count + 1;
			StartCoroutine ("setPosition");
		}
	}
}
