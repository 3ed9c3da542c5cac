/*
 * Each physics step orbits the object around center about axis at rotationSpeed degrees per
 * second, then pulls its distance from center back toward radius.
 */
using UnityEngine;

public class BrickRotate : MonoBehaviour {
    public Transform center;
    public Vector3 axis = Vector3.up;
    public Vector3 desiredPosition;
    public float radius = 2.0f;
    public float radiusSpeed = 0.5f;
    public float rotationSpeed = 80.0f;

    void Start()
    {
        // Keeps the starting direction from center but places the object exactly radius away from
        // it.
        transform.position = (transform.position - center.position).normalized * radius + center.position;
    }
     
    void FixedUpdate()
    {
		transform.RotateAround (center.position, axis, rotationSpeed * Time.deltaTime);
		desiredPosition = (transform.position - center.position).normalized * radius + center.position;
		// RotateAround keeps the distance, so the gap closes only after center moves or radius
		// changes, by at most radiusSpeed units per second.
		transform.position = Vector3.MoveTowards (transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }
}
