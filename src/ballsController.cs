/*
 * Counts balls in play and lives; adding balls is capped at multiballMax, and losing the last ball
 * costs a life.
 */
using UnityEngine;

public class ballsController : MonoBehaviour {
	
	public int lives;
	/// <summary>
	/// Static, so every instance shares this count.
	/// </summary>
	static int numBallsInPlay;
	public int multiballMax = 3;
	string levelState;
	public GameObject paddle;
	public GameObject[] balls;
	GameObject ball;

	void Awake () {
	
	}

	//Controller for number of balls and number of lives.

	public void addBall(){
		Debug.Log("addBall");
		// With multiballMax 3 and three balls in play, addBall does nothing.
		if(numBallsInPlay < multiballMax){
			numBallsInPlay = numBallsInPlay + 1;
			fireNewBall();
		}
	}
	public void removeBall(){
		Debug.Log("removeBall");
		Debug.Log("Balls in Play: " + numBallsInPlay);
		numBallsInPlay = numBallsInPlay - 1;
		Debug.Log("Balls in Play: " + numBallsInPlay);
		// With one ball in play and one life, removeBall drops the count to 0, and removeLife
		// drops lives to 0 and calls fireDeath.
		if(numBallsInPlay <= 0){
			removeLife();
		}
	}
	public void addLife(){
		Debug.Log("addLife");
		lives = lives + 1;
	}
	public void removeLife(){
		Debug.Log("removeLife");
		lives = lives - 1;
		Debug.Log("Lives: " + lives);
		if(lives <= 0){
			fireDeath();
		}
	}
	private void fireNewBall(){
		Debug.Log("fireNewBall");
		getLevelState();
		if(levelState == "ready"){
		
		}
	}
	private void fireDeath(){
		Debug.Log("fireDeath");
	}
	private void getLevelState(){
		Debug.Log("getLevelState");
		
	}
}
