/*
 * Animates a fill bar on this object's Image through fixed steps, then loads the GamePlay scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
	private AsyncOperation async;

	// Use this for initialization
	void Start () {
		StartCoroutine ("loadingBarAnim");
	}
	
	/// <summary>
	/// Six 0.2 s waits and a final 0.6 s wait give about 1.8 s from empty to full before GamePlay
	/// loads.
	/// </summary>
	IEnumerator loadingBarAnim () {
		gameObject.GetComponent<Image> ().fillAmount = 0f;
		yield return new WaitForSeconds(.2f);
		gameObject.GetComponent<Image> ().fillAmount = 0.2f;
		yield return new WaitForSeconds(.2f);
		gameObject.GetComponent<Image> ().fillAmount = 0.4f;
		yield return new WaitForSeconds(.2f);
		gameObject.GetComponent<Image> ().fillAmount = 0.5f;
		yield return new WaitForSeconds(.2f);
		gameObject.GetComponent<Image> ().fillAmount = 0.6f;
		yield return new WaitForSeconds(.2f);
		gameObject.GetComponent<Image> ().fillAmount = 0.7f;
		yield return new WaitForSeconds(.2f);
		gameObject.GetComponent<Image> ().fillAmount = 0.9f;
		yield return new WaitForSeconds(.6f);
		gameObject.GetComponent<Image> ().fillAmount = 1f;
		SceneManager.LoadScene ("GamePlay");
	}
}
