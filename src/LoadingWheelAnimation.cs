/*
 * Turns its object about z by -180 degrees per second.
 */
using UnityEngine;

public class LoadingWheelAnimation : MonoBehaviour {

	void FixedUpdate () {
		gameObject.GetComponent<Transform>().Rotate(0f, 0f, -180f * Time.deltaTime);
	}
}
