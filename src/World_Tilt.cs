using UnityEngine;

public class World_Tilt : MonoBehaviour {

		// Use this for initialization
		void Start () {
			Input.gyro.enabled = true;
		}
	
		// Update is called once per frame
		void Update () {
			// Copies the raw gyroscope attitude each frame, with no device-to-world axis
			// conversion.
			transform.rotation = Input.gyro.attitude;
		}
}
