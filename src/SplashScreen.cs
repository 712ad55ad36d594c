/*
 * Loads the MainMenu scene two seconds after this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("switchScreen", 2f);
	}

	private void switchScreen(){
		SceneManager.LoadScene ("MainMenu");
	}
}
