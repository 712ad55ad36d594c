using UnityEngine;

/// <summary>
/// Erases every saved preference, including progress, best times and the sound settings, when the
/// scene starts.
/// </summary>
public class PlayerPrefsDelete : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.DeleteAll ();
	}
}
