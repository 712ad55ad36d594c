using UnityEngine;

/// <summary>
/// Shows one of the race scene's panels at a time.
/// </summary>
public class UIController : MonoBehaviour {

	public GameObject[] panels;

	public void activatingPanel(int val){
		for (int i = 0; i < panels.Length; i++) {
			if (i == val) {
				panels [i].SetActive (true);
			} else {
				panels [i].SetActive (false);
			}
		}
	}

}
