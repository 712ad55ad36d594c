/*
 * Times the race once RaceManager sets start_timer and writes minutes and seconds to UIManager's
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour {

	private float game_timer;
	public float minutes, seconds;

	void Update () {
		if (gameObject.GetComponent<RaceManager> ().start_timer) {
			// The split is taken before this frame's time is added: 75.4 s shows "01 : 15".
			minutes = Mathf.Floor ((int)game_timer / 60);
			seconds = (int)game_timer % 60;
			game_timer = game_timer + Time.deltaTime;
			gameObject.GetComponent<UIManager> ().time_text.text = minutes.ToString ("00") + " : " + seconds.ToString ("00");
		}
	}

}
