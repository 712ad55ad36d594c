using UnityEngine;

/// <summary>
/// Marker component; the spawn manager finds it in the player's children to aim the camera.
/// </summary>
public class Bicyclebody : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}
}
