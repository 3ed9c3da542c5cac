using UnityEngine; 

public class tilt2 : MonoBehaviour {
	// Use this for initialization 
	void Start () { 
		Input.gyro.enabled = true;
	} 

	// Update is called once per frame
	 void Update () {
		// Quaternion components lie in -1 to 1, so this turns at most one degree per axis per
		// frame, accumulating.
		transform.Rotate(Input.gyro.attitude.z, 0f, Input.gyro.attitude.x, Space.World);
	} 

}
