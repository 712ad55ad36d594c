using UnityEngine;

/// <summary>
/// On each AI bike: rides from waypoint to waypoint at its own speed and counts its laps at the
/// finish line.
/// </summary>
public class OpponentController : MonoBehaviour {

	public GameObject waypoint_container;
	public int total_laps;
	public int current_position;
	public float speed;

	// How many opponents have finished the race; LapManager reads it as the riders home before the
	// player.
	public static int lap_counter_check;

	int next_waypoint;
	int laps;
	bool finished;

	// Update is called once per frame
	void Update () {
		if (gameObject.GetComponent<controlHub> ().rearBrakeOn || finished) {
			return;
		}
		Vector3 target = waypoint_container.transform.GetChild (next_waypoint).position;
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, target) < 0.01f) {
			// Counted as DirectionController counts the player's, so CheckPointController ranks
			// both alike.
			current_position = current_position + 1;
			next_waypoint = (next_waypoint + 1) % waypoint_container.transform.childCount;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Finish" && !finished) {
			laps = laps + 1;
			if (laps == total_laps) {
				finished = true;
				lap_counter_check = lap_counter_check + 1;
			}
		}
	}
}
