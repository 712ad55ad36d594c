/*
 * Returns the object's progress count, taken from DirectionController.position_counter when
 * present, otherwise OpponentController.current_position, and otherwise the previous
 * total_check_point.
 */
using UnityEngine;

public class CheckPointController : MonoBehaviour {

	public int current_check_point;
	public int total_check_point;

	bool check;

	// Use this for initialization
	void Start () {

		check = false;
	
	}


	public int getCounter()
	{
		if(gameObject.GetComponent<DirectionController> ())
		{
			total_check_point = gameObject.GetComponent<DirectionController> ().position_counter;
		}
		else if(gameObject.GetComponent<OpponentController> ())
		{
			total_check_point = gameObject.GetComponent<OpponentController> ().current_position;
		}

		return total_check_point;
	}
	
}
