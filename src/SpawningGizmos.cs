/*
 * Draws a red sphere of radius size at this object in the editor.
 */
using UnityEngine;

public class SpawningGizmos : MonoBehaviour {

	public float size;

	// Use this for initialization
	void Start () {
		
	}

	void OnDrawGizmos(){
		
		Gizmos.color = Color.red;
		Gizmos.DrawSphere (gameObject.transform.position, size);
	}

}
