using UnityEngine;

public class ScoreWobble : MonoBehaviour {
	public int degrees;
	public float speed;
	public int degrees2 = 15;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Tilt stays within 90 ± degrees on x, and real time keeps it wobbling when timeScale is
		// zero.
		transform.rotation = Quaternion.Euler (90 + Mathf.Sin(Time.realtimeSinceStartup * speed) * degrees, 0, 0); 
	}
}
