using UnityEngine;

/// <summary>
/// On each floor (tag Floor). At the end of a level the floor opens so that the balls, sent down,
/// fall through.
/// </summary>
public class nextleveldoor : MonoBehaviour {

	public void OpenDoor() {
		GetComponent<Collider>().enabled = false;
		GetComponent<Renderer>().enabled = false;
	}
}
