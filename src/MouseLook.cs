/*
 * Turns this transform with the mouse: yaw adds to the current local y angle, while pitch builds
 * up in rotationY and is clamped between minimumY and maximumY; axes picks both, yaw only or pitch
 * only. Start switches input off on Android, iOS and BlackBerry players.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    /// <summary>
    /// Kept here rather than read back, since localEulerAngles wraps to 0–360, e.g. 350 for -10,
    /// which the -60..60 clamp cannot handle.
    /// </summary>
    float rotationY = 0F;

    private bool mouse_on = true;

    void Update()
    {
        if (mouse_on == true)
        {
            if (axes == RotationAxes.MouseXAndY)
            {
                float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;

                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                // Negated so moving the mouse up tilts the view up, as a positive x angle pitches
                // downward.
                transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
            }
            else if (axes == RotationAxes.MouseX)
            {
                transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
            }
            else
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
            }
        }
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android) // if were on a mobile device, disable the mouse 
        {
            mouse_on = false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mouse_on = false;
        }
        else if (Application.platform == RuntimePlatform.BB10Player)
        {
            mouse_on = false;
        }
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }
}
