using UnityEngine;

/// <summary>
/// On the object named paddle. ballScript turns laser mode on when the laser payout runs out;
/// GameController turns it off when a life is lost.
/// </summary>
public class paddleScript : MonoBehaviour {

	public bool laserMode;

	public void enableLaserMode() {
		laserMode = true;
		Debug.Log("LASER MODE: " + laserMode);
	}

	public void disableLaserMode() {
		laserMode = false;
		Debug.Log("LASER MODE: " + laserMode);
	}
}
