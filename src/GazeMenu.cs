using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Selects menu items by sustained gaze. An object whose tag is in _tags is highlighted while the
/// camera looks at it, and after end_time seconds of gaze it is passed to MenuTouch.
/// </summary>
public class GazeMenu : MonoBehaviour {

    public float start_time;							// Time when timer starts.
    public float end_time = 2f;							// Time until timer hits.
    public float running_time;							// Current runtime of the timer. 
    public List<string> _tags = new List<string>();
    private float count_down;
    public Material highlight_material;
    private Material oldMat;

    //--------------------------------------------------------
    void Awake()
    {
        // Needs an object tagged MainCamera. Awake runs before any Start, so the transform is set
        // before the first Update.
        cameraTransform = GameObject.FindWithTag("MainCamera").transform;

    }



    public float progress;
    public bool trackTimer;
    public GameObject lastHitObject = null;
    Transform cameraTransform;
    // Use this for initialization
    void Start()
    {
        ResetTimer();

    }

    // Update is called once per frame

    //--------------------------------------------------------

    void Update()
    {
        // Gaze input is ignored while the Oculus health and safety warning is on screen.
        if (!OVRManager.isHSWDisplayed)
        {
            EyeTarget();
            bool updateTimer = trackTimer && (lastHitObject != null);

            Check(updateTimer);
        }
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

        // The ray has no length limit and no layer mask, and only the first collider counts. An
        // untagged collider in front hides the menu item behind it.
        if (Physics.Raycast(origin, forward, out hit))
        {
            foreach (string selected_object in _tags)
            {
                if (hit.collider.gameObject.tag == selected_object)
                {
                    HighLight(hit.collider.gameObject);
                    hitSomething = true;
                }
            }
        }

        if (!hitSomething)
        {
            HighLight(null);
        }
    }

    //--------------------------------------------------------
    void ResetTimer()
    {
        start_time = Time.time; // grabs the time that the program is at when pointing at this bubble
        running_time = 0;
    }

    //--------------------------------------------------------
    void HighLight(GameObject nextHitObject)
    {

        if (lastHitObject != null && nextHitObject != null)
        {
            // Targets are compared by tag, not by object, so two objects sharing a tag count as
            // one target and the timer keeps running.
            if (lastHitObject.tag == nextHitObject.tag) { return; } //Do nothing, keep looking on current bubble
            //if we hit something new *and* had previously seen something, we want to:
            ResetTimer(); //set the timer back to 0:00
            if (lastHitObject.tag == "GUI_MusicToggle") { lastHitObject.GetComponent<Renderer>().material.color = new Color(1f, 0f, 0.475f); }
            else { lastHitObject.GetComponent<Renderer>().material  = oldMat; } //un-highlight old
            lastHitObject = nextHitObject; //make the newly hit object "the" last hit
            oldMat = lastHitObject.GetComponent<Renderer>().material;
            if (lastHitObject.tag == "GUI_MusicToggle") { lastHitObject.GetComponent<Renderer>().material.color = Color.green; }
            else { lastHitObject.GetComponent<Renderer>().material = highlight_material; } //highlight that new object
            trackTimer = true; //turn the timer back on
        }
        else if (lastHitObject == null && nextHitObject != null)
        {
            //this is a bit trickier - we've hit something new but we haven't been hitting something
            ResetTimer(); //start the timer
            lastHitObject = nextHitObject;
            oldMat = lastHitObject.GetComponent<Renderer>().material;

            Debug.Log(lastHitObject.tag);
            // The music toggle is tinted on its own material instead of swapping in
            // highlight_material. On leaving, it gets a fixed colour back rather than oldMat.
            if (lastHitObject.tag == "GUI_MusicToggle")
            {
                lastHitObject.GetComponent<Renderer>().material.color = Color.green;
            }
            else
            {
                lastHitObject.GetComponent<Renderer>().material = highlight_material; //highlight the object
            }

            trackTimer = true; //turn timer on
        }
        else if (lastHitObject != null && nextHitObject == null)
        {
            //finally, we might have stop hitting something, back to nothingness.
            ResetTimer();
            // Needs an active object named menuCountDown with a TextMesh.
            GameObject.Find("menuCountDown").GetComponent<TextMesh>().text = string.Empty;

            if (lastHitObject.tag == "GUI_MusicToggle")
            {
                lastHitObject.GetComponent<Renderer>().material.color = new Color(1f, 0f, 0.475f);
            }
            else
            {
                lastHitObject.GetComponent<Renderer>().material = oldMat;
            }

            lastHitObject = null;
            trackTimer = false;
        }

        //if nextHitObject == null and lastHitObject == null, then we've looked
        //into the void. Do nothing.



    }

    //--------------------------------------------------------

    void Check(bool updateTimer)
    {
        if (updateTimer)
        {
            // start_time is overwritten every frame. The countdown uses running_time only.
            start_time = Time.time - end_time;

            running_time += Time.deltaTime;

            // The +1 makes the display start one above end_time. With end_time 2, running_time 0
            // shows "3" and 1.6 shows "1".
            count_down = end_time - running_time + 1;
            Debug.Log(count_down.ToString("0"));
            GameObject.Find("menuCountDown").GetComponent<TextMesh>().text = (count_down.ToString("0"));
            if (running_time >= end_time)
            {
                Debug.Log("Gaze Met on " + lastHitObject);
                GameObject.Find("menuCountDown").GetComponent<TextMesh>().text = string.Empty;
                // Stops repeat selection. The timer restarts only when a different tag is gazed
                // at, or after looking away and back.
                trackTimer = false;
                // GetComponentInParent also searches this object itself.
                gameObject.GetComponentInParent<MenuTouch>().inputSelection(lastHitObject); //send the object to the menu input handler/selector
            }
        }
    }
}
