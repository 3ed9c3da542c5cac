using UnityEngine;

public class ParticalSparkDie : MonoBehaviour {
    float liveTime = 2.0f;
	// Use this for initialization
	void Start () {
        // Each spark lives a random 0.6 to 1.2 s.
        liveTime = Random.Range(0.6f, 1.2f);
        Destroy(gameObject, liveTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
