/*
 * Each frame casts a ray along the main camera's forward direction, limited to layerMask, and when
 * it lands on an object tagged GazePlane moves PaddleObject to the hit point's x and z while
 * keeping the paddle's own height, so the player steers the paddle by looking.
 */
using UnityEngine;

public class GazeMove : MonoBehaviour {

    Transform cameraTransform;
    public LayerMask layerMask;

    void Awake()
    {
        // Needs an object tagged MainCamera to exist when Awake runs.
        cameraTransform = GameObject.FindWithTag("MainCamera").transform;

    }

    public GameObject GazePlane;

    public GameObject PaddleObject;

    public float paddleDamper;

    // Update is called once per frame

    //--------------------------------------------------------

    void Update()
    {

        EyeTarget();
    }
    //--------------------------------------------------------
    void EyeTarget()
    {
        float distance = 1000f;
        RaycastHit hit;
        Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
        Vector3 origin = cameraTransform.position;
        Debug.DrawRay(origin, forward * distance, Color.green, 2f); // Shows ray in Scene view
        bool hitSomething = false;

        Vector3 gazedirvec = this.transform.TransformDirection(Vector3.forward);

        // Range is unlimited, and colliders on layers outside layerMask are passed through.
        if (Physics.Raycast(origin, forward, out hit, Mathf.Infinity, layerMask))
        {

            if (hit.collider.gameObject.tag == "GazePlane")
            {
                PaddleObject.transform.position = new Vector3(hit.point.x, PaddleObject.transform.position.y, hit.point.z);
            }

        }

    }


}
