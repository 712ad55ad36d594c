using UnityEngine;

/// <summary>
/// Turns the object counterclockwise by a fifth of a turn per second.
/// </summary>
public class PlayButtonAnimation : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<Transform>().Rotate(0f, 0f, 72f * Time.deltaTime);
	}
}
