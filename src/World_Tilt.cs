using UnityEngine;

public class World_Tilt : MonoBehaviour {

		// Use this for initialization
		void Start () {
		}
	
		// Update is called once per frame
		void Update () {
			// Copies the raw gyroscope attitude each frame, with no device-to-world axis
			// conversion.
			transform.rotation = Input.gyro.attitude;
		}
}
