// Stand-in for the bicycle physics asset's parts that the scripts call: its control values and its
// bike camera. There is no bicycle physics here; the example host moves the rider.
using UnityEngine;

public class controlHub : MonoBehaviour {
	public bool rearBrakeOn;
}

// The camera object keeps to its target's position each frame.
public class camSwitcher : MonoBehaviour {
	public Transform cameraTarget;

	void Update () {
		if (cameraTarget) {
			transform.position = cameraTarget.position;
		}
	}
}
