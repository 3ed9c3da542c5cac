using UnityEngine;

public class FlightControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		}
	
	void FixedUpdate () {
		// Horizontal mouse movement torques about local Y and vertical about local Z, both scaled
		// by 20.
		GetComponent<Rigidbody>().AddRelativeTorque(0, Input.GetAxis("Mouse X")*20, Input.GetAxis("Mouse Y")*20);
	}

}
