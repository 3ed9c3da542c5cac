/*
 * Pans the object from keyboard axes, mouse motion and touch drags each frame, then clamps world x
 * to ±boundH and world z to ±boundV.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {

	public float boundH;
	public float boundV;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Translate moves along the object's own axes, while the clamps below act on world x and
		// z.
		transform.Translate (Input.GetAxis("Horizontal")/50, 0, 0);
		transform.Translate (0, Input.GetAxis("Vertical")/50, 0);

		transform.Translate (Input.GetAxis("Mouse X")/50, 0, 0);
		transform.Translate (0, Input.GetAxis("Mouse Y")/50, 0);

		if (transform.position.x > boundH){
			transform.position = new Vector3(boundH, transform.position.y, transform.position.z);
		}
		if (transform.position.x < -boundH){
			transform.position = new Vector3(-boundH, transform.position.y, transform.position.z);
		}

		if (transform.position.z > boundV){
			transform.position = new Vector3(transform.position.x, transform.position.y, boundV);
		}
		if (transform.position.z < -boundV){
			transform.position = new Vector3(transform.position.x, transform.position.y, -boundV);
		}

		// Touch panning runs after the clamps, so it is only bounded on the next frame.
		foreach (Touch touch in Input.touches) {			
			// Only fingerId 0 pans sideways, but every touch adds vertical movement.
			if (touch.fingerId == 0) {
				transform.Translate(Time.deltaTime * touch.deltaPosition.x / 2, 0, 0);
			}
			transform.Translate(0, Time.deltaTime * touch.deltaPosition.y / 2, 0);
		}

	}




}
