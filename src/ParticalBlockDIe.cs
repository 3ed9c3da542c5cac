using UnityEngine;

public class ParticalBlockDIe : MonoBehaviour {
    float liveTime = 2.0f;
	// Use this for initialization
	void Start () {
        // Each block lives a random 1.6 to 3 s, so they vanish at different times.
        liveTime = Random.Range(1.6f, 3f);
        Destroy(gameObject,liveTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
