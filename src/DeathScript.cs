/*
 * Plays the death clip once through the attached AudioSource whenever an object tagged Ball
 * collides with this one.
 */
using UnityEngine;

public class DeathScript : MonoBehaviour {
	
	public AudioClip death;
	public GameObject particleBlock;
	public float duration;

	
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "Ball"){
			Debug.Log("DeathScript Called By " + other.gameObject.tag);
			GetComponent<AudioSource>().PlayOneShot(death);
		
		}
	
	}



	
}
