/*
 * Holds a track index and arrays of waypoint, spawn, track and finish objects.
 */
using UnityEngine;

public class TrackManager : MonoBehaviour {

	public int track;
	public GameObject[] waypoints;
	public GameObject[] spawnpoints;
	public GameObject[] tracks;
	public GameObject[] finish_points;

}
