using UnityEngine;

public class SpinningItem : MonoBehaviour {
	
	public float spinTime = 100f;
	public string direction = "right";
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// spinTime is degrees per second; direction must be exactly "right", "forward" or "up",
		// otherwise the item stays still.
		if(direction == "right"){
			transform.Rotate(Vector3.right * Time.deltaTime * spinTime);	
		}
		
		if(direction == "forward"){
			transform.Rotate(Vector3.forward * Time.deltaTime * spinTime);	
		}
		
		if(direction == "up"){
			transform.Rotate(Vector3.up * Time.deltaTime * spinTime);	
		}
	}
}
