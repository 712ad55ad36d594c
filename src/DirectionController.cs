using UnityEngine;

/// <summary>
/// On the player's bike: counts the waypoints passed, warns while the bike rides away from its next
/// waypoint, and flags a finish-line crossing for LapManager.
/// </summary>
public class DirectionController : MonoBehaviour {

	public GameObject waypoint_container;
	public GameObject wrong_direction;
	public int position_counter;
	public int lap_counter;
	public bool finish_check;

	int next_waypoint;
	float last_distance;

	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance (transform.position, waypoint_container.transform.GetChild (next_waypoint).position);
		if (distance < 1f) {
			position_counter = position_counter + 1;
			lap_counter = lap_counter + 1;
			// The waypoints form a loop, so after the last one the first is next again.
			next_waypoint = (next_waypoint + 1) % waypoint_container.transform.childCount;
			distance = Vector3.Distance (transform.position, waypoint_container.transform.GetChild (next_waypoint).position);
		} else if (wrong_direction) {
			wrong_direction.SetActive (distance > last_distance);
		}
		last_distance = distance;
	}

	void OnTriggerEnter (Collider other) {
		// The finish point is tagged only once BicyclesSpawnManager arms it.
		if (other.tag == "Finish") {
			finish_check = true;
		}
	}
}
