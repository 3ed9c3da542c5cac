using UnityEngine;

/// <summary>
/// The menu's ad area, on the object AdDisplay. No ad service is rebuilt here: the area is a blank
/// placeholder that shows until Skip hides it.
/// </summary>
public class AdsDisplay : MonoBehaviour {

	public void Skip() {
		GetComponent<Renderer>().enabled = false;
	}
}
