using UnityEngine;

/// <summary>
/// On every brick (tag Brick, trigger collider). A ball entering the brick removes it; the last
/// brick left starts the next level. Points come from ballScript's coins and gems, not from here.
/// </summary>
public class brickScript : MonoBehaviour {

	// The brick stays this long, hidden, so the clip ballScript plays on it can finish.
	public float removeDelay = 1f;
	private bool hit;

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Ball" && !hit)
		{
			removeBrick();
			// Nothing else starts the next level.
			if (bricksLeft() == 0)
			{
				GameObject.Find("GameController").GetComponent<GameController>().NextLevelLoad();
			}
		}
	}

	void removeBrick()
	{
		hit = true;
		GetComponent<Renderer>().enabled = false;
		GetComponent<Collider>().enabled = false;
		Destroy(gameObject, removeDelay);
	}

	int bricksLeft()
	{
		int left = 0;
		foreach (GameObject brick in GameObject.FindGameObjectsWithTag("Brick"))
		{
			if (!brick.GetComponent<brickScript>().hit)
			{
				left++;
			}
		}
		return left;
	}

	/// <summary>
	/// Removes every brick left without starting a level (game over, trial end).
	/// </summary>
	public void zeroBricks()
	{
		foreach (GameObject brick in GameObject.FindGameObjectsWithTag("Brick"))
		{
			brick.GetComponent<brickScript>().removeBrick();
		}
	}
}
