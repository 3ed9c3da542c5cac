/*
 * Slides the object back and forth along one world axis, alternating a positive and a negative
 * leg, each lasting 1/speed seconds and timed by elapsed.
 */
using UnityEngine;

public class BrickSlide : MonoBehaviour {

	/// <summary>
	/// 0 runs the positive leg and 1 the negative leg; any other value leaves the object still.
	/// </summary>
	public int direction;
	/// <summary>
	/// Seconds spent in the current leg, reset to zero on each switch.
	/// </summary>
	private float elapsed;
	public float moveDistance = 1.0f;
	public float speed = 1.0f;
	/// <summary>
	/// Only "x", "y" or "z" move the object; any other string leaves it in place.
	/// </summary>
	public string axis = "x";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (axis == "x"){
			if (direction == 0){
				elapsed = elapsed + Time.deltaTime;
				// Lerp from zero returns the vector scaled by speed * deltaTime, clamped to 0..1,
				// so this frame moves moveDistance * speed * deltaTime.
				transform.position += Vector3.Lerp(Vector3.zero, new Vector3(moveDistance,0,0), speed * Time.deltaTime);
				// A leg lasts 1/speed seconds, so it covers moveDistance. With moveDistance 2 and
				// speed 1, a leg lasts 1 s at 2 units/s.
				if (elapsed * speed >= 1){
					direction = 1;
					elapsed = 0;
				}
			}
	
			// This is a separate if, so when the positive leg ends above, the negative leg also
			// takes its first step in the same frame.
			if (direction == 1){
				elapsed = elapsed + Time.deltaTime;
				transform.position += Vector3.Lerp(Vector3.zero, new Vector3(-moveDistance,0,0), speed * Time.deltaTime);
				if (elapsed * speed >= 1){
					direction = 0;
					elapsed = 0;
				}
			}
		}
		if (axis == "y"){
			if (direction == 0){
				elapsed = elapsed + Time.deltaTime;
				transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0,moveDistance,0), speed * Time.deltaTime);
				if (elapsed * speed >= 1){
					direction = 1;
					elapsed = 0;
				}
			}
	
			if (direction == 1){
				elapsed = elapsed + Time.deltaTime;
				transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0,-moveDistance,0), speed * Time.deltaTime);
				if (elapsed * speed >= 1){
					direction = 0;
					elapsed = 0;
				}
			}
		}
		if (axis == "z"){
			if (direction == 0){
				elapsed = elapsed + Time.deltaTime;
				transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0,0,moveDistance), speed * Time.deltaTime);
				if (elapsed * speed >= 1){
					direction = 1;
					elapsed = 0;
				}
			}
	
			if (direction == 1){
				elapsed = elapsed + Time.deltaTime;
				transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0,0,-moveDistance), speed * Time.deltaTime);
				if (elapsed * speed >= 1){
					direction = 0;
					elapsed = 0;
				}
			}
		}
	}
		
}
