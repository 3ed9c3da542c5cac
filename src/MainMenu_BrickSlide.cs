/*
 * Slides the object back and forth along the one axis named by the axis string, with direction 0
 * for the positive leg and 1 for the negative leg, switching legs once elapsed reaches 1/speed
 * seconds; any other axis or direction value leaves the object still.
 */
using UnityEngine;

public class MainMenu_BrickSlide : MonoBehaviour {

    /// <summary>
    /// Starting leg: 0 moves toward positive, 1 toward negative; Update then flips it at each leg's
    /// end.
    /// </summary>
    public int direction;
    public float moveDistance = 1f;
    public float speed = 1f;
    /// <summary>
    /// Seconds spent in the current leg; reset to zero at each switch so both legs last equally
    /// long.
    /// </summary>
    float elapsed;
    /// <summary>
    /// Compared exactly, so case matters: "X" matches no branch.
    /// </summary>
    public string axis = "x";

	// Use this for initialization
	 void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if(axis == "x")
        {


            if (direction == 0)
            {

                elapsed += Time.deltaTime;
                transform.position += Vector3.Lerp(Vector3.zero, new Vector3(moveDistance, 0, 0), speed * Time.deltaTime);

                // elapsed counts seconds, so each leg lasts 1/speed seconds and covers
                // moveDistance, e.g. speed 1 and moveDistance 2 give 2 units.
                if (elapsed * speed >= 1)
                {
                    direction = 1;
                    elapsed = 0;
                }
            }


            // A separate if rather than an else, so on the frame the positive leg ends this block
            // also runs and takes one reverse step.
            if (direction == 1)
            {
                elapsed += Time.deltaTime;
                transform.position += Vector3.Lerp(Vector3.zero, new Vector3(-moveDistance, 0, 0), speed * Time.deltaTime);
                if (elapsed * speed >= 1)
                {
                    direction = 0;
                    elapsed = 0;
                }

            }

        }

        // Same two-leg pattern as the x branch, applied to the y component.
        if (axis == "y")
        {


            if (direction == 0)
            {

                elapsed += Time.deltaTime;
                transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0, moveDistance, 0), speed * Time.deltaTime);

                if (elapsed * speed >= 1)
                {
                    direction = 1;
                    elapsed = 0;
                }
            }


            if (direction == 1)
            {
                elapsed += Time.deltaTime;
                transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0, -moveDistance, 0), speed * Time.deltaTime);
                if (elapsed * speed >= 1)
                {
                    direction = 0;
                    elapsed = 0;
                }

            }

        }

        // Same pattern again for z.
        if (axis == "z")
        {


            if (direction == 0)
            {

                elapsed += Time.deltaTime;
                transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0, 0, moveDistance), speed * Time.deltaTime);

                if (elapsed * speed >= 1)
                {
                    direction = 1;
                    elapsed = 0;
                }
            }


            if (direction == 1)
            {
                elapsed += Time.deltaTime;
                transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0, 0, -moveDistance), speed * Time.deltaTime);
                if (elapsed * speed >= 1)
                {
                    direction = 0;
                    elapsed = 0;
                }

            }

        }
    }
}
