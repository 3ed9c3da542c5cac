/*
 * Places this object on z at the distance where fWidth world units span the main camera's view at
 * the screen's aspect ratio.
 */
using UnityEngine;

public class PositionCamera : MonoBehaviour {

    public float fWidth = 9;

	// Use this for initialization
	void Start () {
        float fHeight = fWidth / Screen.width * Screen.height;
        float z = fHeight / (2.0f * Mathf.Tan(0.5f * Camera.main.fieldOfView * Mathf.Deg2Rad));
        Vector3 location = Camera.main.transform.position;
        location.z = -z;
        transform.position = location;
	}
}
