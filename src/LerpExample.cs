/*
 * ProgressCamera starts a downward slide that Update keeps running for moveTime seconds.
 */
using UnityEngine;

public class LerpExample : MonoBehaviour {

    public bool moving = false;
    public float moveDistance = 2f;
    public float moveTime = 2f;
    float elapsed;

    void Update () {

        if (moving)
        {
            elapsed += Time.deltaTime;
            // Lerp from zero gives the target times 2*deltaTime, so the defaults move 4 units per
            // second, about 8 in all.
            transform.position += Vector3.Lerp(Vector3.zero, new Vector3(0, -moveDistance, 0), 2f * Time.deltaTime);

            if (elapsed >= moveTime )
            {
                moving = false;
            }
        }
    }

    public void ProgressCamera()
    {
        moving = true;
        elapsed = 0;
    }


}
