/*
 * Draws a yellow sphere of radius size at this object in the editor.
 */
using UnityEngine;

public class MyGizmos : MonoBehaviour {

	public float size;

	// Use this for initialization
	void Start () {
		
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (gameObject.transform.position, size);
	}
}
