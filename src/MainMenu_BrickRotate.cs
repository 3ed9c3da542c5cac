using UnityEngine;

/// <summary>
/// Orbits this object around center about axis and pulls it toward radius.
/// </summary>
public class MainMenu_BrickRotate : MonoBehaviour {

    public Transform center;
    public Vector3 desiredPosition;
    // the axis around which the values move. Here we want the axis which point through the earth's poles. that's why we use vector3.up
    public Vector3 axis = Vector3.up;
    // the radius (the distance to the center of the earth)
    public float radius = 2.0f;
    // the radius speed
    public float radiusSpeed = 0.5f;
    // the rotation speed
    public float rotationSpeed = 80.0f;
    public int fwd = 1;

    /// <summary>
    /// Snaps to radius along the current direction. An object starting exactly at center stays
    /// there.
    /// </summary>
    void Start()
    {
        // set the position of the object to be in the correct distance away from the center
        transform.position = (transform.position - center.position).normalized * radius + center.position;
    }

    void FixedUpdate()
    {
        // set the rotation around the center
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);

        // move it closer/further away from the center if the radius is not equal
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        // Radial correction is capped at radiusSpeed * deltaTime per physics step, e.g. 0.5 * 0.02
        // = 0.01 units.
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }

     
    
    



   
}
