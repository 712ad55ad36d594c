using UnityEngine;

/// <summary>
/// Turns the turntable clockwise by a tenth of a turn per second.
/// </summary>
public class TurnTableAnimation : MonoBehaviour {

    public GameObject turn_table;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        turn_table.GetComponent<Transform>().Rotate(0f, 0f, -36f * Time.deltaTime);
	}
}
