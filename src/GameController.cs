/*
 * Runs one brick-breaking session: Awake restores the saved room, brickset, round and score from
 * PlayerPrefs, shows them on the HUD and spawns the saved room with its brickset inside it. Balls
 * are counted in numBallsInPlay, and removeBall costs a life when that count reaches zero.
 * removeLife then either schedules a new ball or calls gameOver, which wipes the saved progress,
 * ranks the score and returns to scene 0 after eight seconds. Clearing a level goes through
 * NextLevelLoad, which waits until the old room has finished sliding before NextLevelLoadStep2
 * advances and saves the counters and slides in the next room. The string fields newLevelState and
 * oldLevelState keep each room slide from overlapping the one before it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class GameController : MonoBehaviour
{

    public bool Trial;
    public bool Blackberry;
    public bool Android;
    public bool IOS;
    public bool VR;
    public bool PC;
    public bool Ads=true;

    public GameObject[] Rooms;
    public GameObject[] BrickLevels;
    public Transform LevelPosition_current;
    public Transform LevelPosition_old;
    public Transform LevelPosition_new;
    public Transform BrickPosition;

    /// <summary>
    /// shoudlDisplayAd asks for an ad when last_level is a multiple of this value, so it must not
    /// be 0, because the modulo would then throw DivideByZeroException.
    /// </summary>
    public int ad_interval = 1;
    public int last_level = 0;
    public int last_round = 0;
    public int last_bricks = 0;
    public int last_score = 0;
    public GameObject bonusroom;
    public GameObject gems;
    public TextMesh lifeGUI;
    public TextMesh scoreGUI;
    public TextMesh roundGUI;
    public TextMesh levelGUI;
    public TextMesh gameover_text;
    public TextMesh paused_text;
    public TextMesh paused_textbg;
    public string gameover_text_string = "Game Over";
    private bool pause;
    private float levelTimer;
    private int r;
    private int b;
	public bool isGameOver;
	private int lastBallColor;
	public AudioClip alert;
    /// <summary>
    /// Caps numBallsInPlay in both addBall and addMultiBall.
    /// </summary>
    public int multiballMax = 3;

    /// <summary>
    /// addBall and incrementNumBallsInPlay raise this count, and removeBall and
    /// deincrementNumBallsInPlay lower it. Only removeBall reacts when it reaches zero.
    /// </summary>
    public int numBallsInPlay;
    private GameObject firstFoundBall;
    public GameObject[] ballPrefabs;
    private GameObject[] balls;

	/// <summary>
	/// Each of these holds "ready" or "moving". The slide coroutines wait for "ready" before
	/// claiming their slot, so only one new room and one old room move at a time.
	/// </summary>
	public string newLevelState = "ready";
	public string oldLevelState = "ready";
    public GameObject ballPrefab;
	public int lives = 5;

    // PAYOUTS
    GameObject paddle;
    paddleScript paddleScript;
    /// <summary>
    /// Each power-up has a pair of fields: the Default is the refill value, and the live value is
    /// lowered by its *_calc method on every call.
    /// </summary>
    public int lasersPayoutDefault = 100;
    public int lasersPayout;
    public int multiballPayoutDefault = 100;
    public int multiballPayout;
    public int largeballPayoutDefault = 100;
    public int largeballPayout;
    public int payoutRandValue = 10;
    public AudioClip multiballSound;

    // Use this for initialization
    void Awake() {
        // Keeps the music object alive across scene loads. gameOver later mutes and destroys it.
        Object.DontDestroyOnLoad(GameObject.Find("MusicSource"));

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at room 0,
        // brickset 0, round 0 and score 0.
        last_level = PlayerPrefs.GetInt("last_level");
        last_bricks = PlayerPrefs.GetInt("last_bricks");
        last_round = PlayerPrefs.GetInt("last_round");
        last_score = PlayerPrefs.GetInt("last_score");

        // temp_score holds the running score, from the saved one on. NextLevelLoadStep2 copies it
        // into last_score when a level is cleared.
        PlayerPrefs.SetInt("temp_score", last_score);
        score_counter(last_score);
        round_counter(last_round);
        level_counter(last_bricks);

        // Saved lives are restored only when a continue is flagged and more than zero lives were
        // saved. Otherwise the inspector value of lives stays.
        if (PlayerPrefs.GetInt("is_continue") == 1 && PlayerPrefs.GetInt("continue_lives") > 0) {
            lives = PlayerPrefs.GetInt("continue_lives");
        }
        life_counter(lives);
        Debug.Log("LIVES: " + lives);
        
        //Initiate Level
       GameObject CurrentRoom  = (GameObject)Instantiate(Rooms[last_level],LevelPosition_current.position, Quaternion.identity);
        GameObject CurrentBrickset = BrickLevels[last_bricks];
       GameObject CurrentBrickset_clone;
       transform.localPosition = Vector3.zero;
        CurrentBrickset_clone = (GameObject)Instantiate(CurrentBrickset, Vector3.zero, Quaternion.identity);
      CurrentBrickset_clone.transform.parent = CurrentRoom.transform;
        CurrentBrickset_clone.transform.localPosition = Vector3.zero;

		//Timer
		levelTimer = 0f;

        // The scene needs an object named "paddle" with a paddleScript, because removeLife calls
        // it.
        paddle = GameObject.Find("paddle");
        paddleScript = paddle.GetComponent<paddleScript>();


        


    }

    void Start() {
        // gameOver sets this flag back to 0, and that stops Awake from restoring saved lives on
        // the next run.
        PlayerPrefs.SetInt("is_continue", 1);
        // Schedules four addMultiBall calls, 12 to 15 seconds in. Each call adds a ball only if a
        // ball is already in play and the cap has not been reached.
        if(debugMode) { 
            Invoke("addMultiBall", 12f);
            Invoke("addMultiBall", 13f);
            Invoke("addMultiBall", 14f);
            Invoke("addMultiBall", 15f);
        }

        // power-up probabilities
        lasersPayout = lasersPayoutDefault;
        multiballPayout = multiballPayoutDefault;
        largeballPayout = largeballPayoutDefault;

    }
    public bool debugMode = false;

	// Update is called once per frame
	void Update ()
	{
		#region pause
		//Detect Pause
		if (Input.GetKeyDown("p") && !pause) {
            paused_text.GetComponent<Renderer>().enabled = true;
            paused_textbg.GetComponent<Renderer>().enabled = true;
			// With timeScale at 0, Time.deltaTime is 0, so levelTimer below stops growing and
			// paused time does not count against the gem reward.
			Time.timeScale = 0;
			pause = true;
			
		} else if (Input.GetKeyDown("p") && pause) {
            paused_text.GetComponent<Renderer>().enabled = false;
            paused_textbg.GetComponent<Renderer>().enabled = false;
			Time.timeScale = 1;
			pause = false;
		}
		#endregion

		//Record Timer
		levelTimer += Time.deltaTime;

        if (Input.GetKey(KeyCode.Escape)) {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }


    }



    /// <summary>
    /// The counter is refilled from its default if it is at or below zero. Then a random integer
    /// from 1 to payoutRandValue-1 is subtracted and the result is clamped at 0. Example: with 100
    /// and 10, a roll of 7 returns 93. Once a call brings the value to 0, the next call starts
    /// again from 100.
    /// </summary>
    public int largeball_calc() {
        if(largeballPayout <= 0) { largeballPayout = largeballPayoutDefault; };

        largeballPayout = largeballPayout - Random.Range(1, payoutRandValue);
        if (largeballPayout < 0) { largeballPayout = 0; };

        return largeballPayout;
    }

    /// <summary>
    /// Works the same way as largeball_calc, on lasersPayout.
    /// </summary>
    public int laser_calc() {
        if (lasersPayout <= 0) { lasersPayout = lasersPayoutDefault; };

        lasersPayout = lasersPayout - Random.Range(1, payoutRandValue);
        if(lasersPayout <0) { lasersPayout = 0; };

        return lasersPayout;
    }

    /// <summary>
    /// Works the same way as largeball_calc, on multiballPayout.
    /// </summary>
    public int multiball_calc() {
        if (multiballPayout <= 0) { multiballPayout = multiballPayoutDefault; };

        multiballPayout = multiballPayout - Random.Range(1, payoutRandValue);
        if (multiballPayout < 0) { multiballPayout = 0; };

        return multiballPayout;
    }


    /// <summary>
    /// Cycles through three RGBA colors. lastBallColor is incremented before indexing, so the first
    /// call returns index 1, then index 2, then 0, and the cycle repeats.
    /// </summary>
    public Vector4 setBallColor() {
        Vector4[] ballColors = new Vector4[3];
        ballColors[0] = new Vector4(1.0f, 0.517f, 0f, 1.0f);
        ballColors[1] = new Vector4(0, 1.0f, 0.047f, 1.0f);
        ballColors[2] = new Vector4(0, 0.792f, 1.0f, 1.0f);

		//last color?  then reset
		lastBallColor++;
		if(lastBallColor == ballColors.Length){
			lastBallColor = 0;
		} 


		return ballColors[lastBallColor];
    }

    public int getLives() {
        return lives;
    }
    /// <summary>
    /// The new total is saved under continue_lives, so a continued session restores it.
    /// </summary>
    public void addLife() {
        lives++;
        PlayerPrefs.SetInt("continue_lives", lives);
        life_counter(lives);
    }
    /// <summary>
    /// Turns off laser mode and saves the new total. At one life left it plays the alert sound. At
    /// zero or below it ends the game; otherwise it spawns a replacement ball after 3 seconds.
    /// </summary>
    public void removeLife() {
        lives--;
        paddleScript.disableLaserMode();
        PlayerPrefs.SetInt("continue_lives", lives);

        life_counter(lives);
        if (lives == 1) {
            gameObject.GetComponent<AudioSource>().PlayOneShot(alert);
        }
        if (lives<= 0) {
            gameOver();
        } else {
            Invoke("addBall", 3f);
        }
    }


    /// <summary>
    /// Needs at least one ball already in play, so it cannot refill an empty table. With a cap of 3
    /// it adds a ball only when 1 or 2 are in play, so the sound plays only when addBall will
    /// succeed.
    /// </summary>
    public void addMultiBall() {
        Debug.Log("MULTIBALL? " + numBallsInPlay);
        if (numBallsInPlay > 0 && numBallsInPlay < multiballMax) { 
            gameObject.GetComponent<AudioSource>().PlayOneShot(multiballSound);
            addBall();
        }
    }
    /// <summary>
    /// Counts the ball before spawning ballPrefab. At the cap it does nothing.
    /// </summary>
    public void addBall()
	{
        if (numBallsInPlay < multiballMax) {
            numBallsInPlay++;
            Debug.Log("BALLS IN PLAY " + numBallsInPlay);
            Object.Instantiate(ballPrefab);
        }
    }
	public void removeBall()
	{
		numBallsInPlay--;
		Debug.Log("REMOVE BALL SEES: " +numBallsInPlay);


        // Only the loss of the last ball, when the count lands exactly on zero, costs a life.
        if (numBallsInPlay == 0)
        {
           removeLife();
        }



    }
    /// <summary>
    /// Unlike addBall, this neither checks the cap nor spawns anything.
    /// </summary>
    public void incrementNumBallsInPlay() {
        numBallsInPlay++;
        Debug.Log("NUM BALLS: " + numBallsInPlay);
    }
    /// <summary>
    /// Unlike removeBall, this never costs a life, even when the count reaches zero.
    /// </summary>
    public void deincrementNumBallsInPlay() {
        numBallsInPlay--;
        Debug.Log("NUM BALLS: " + numBallsInPlay);
    }

    /// <summary>
    /// Zeroes every saved progress key and the continue flag, so the next session starts from the
    /// beginning. It then ranks the score, shows the game-over text, stops the bricks, hides the
    /// paddle, destroys the music and loads the main menu after 8 seconds.
    /// </summary>
    public void gameOver()
	{
        isGameOver = true;
        lives = 0;
        //Reset Saved Level
        PlayerPrefs.SetInt("continue_lives", 0);
        PlayerPrefs.SetInt("last_level", 0);
        PlayerPrefs.SetInt("last_bricks", 0);
        PlayerPrefs.SetInt("last_round", 0);
        PlayerPrefs.SetInt("last_score", 0);

        PlayerPrefs.SetInt("is_continue", 0);


        //Record Local Score
        AddLocalScore();

        GameObject g = GameObject.Find("ScoreText_gameover");
		// gameover_text_string is set by AddPoint or, at the end of a trial, by checkTrialMode.
		g.GetComponent<TextMesh>().text = GameObject.Find("GameController").GetComponent<GameController>().gameover_text_string;
        g.GetComponent<Renderer>().enabled = true;
		g.transform.localPosition = new Vector3(-1.802057f,.8225721f,4.263746f);


       // Needs an object tagged "Brick". zeroBricks is called only if that object carries a
       // brickScript.
       GameObject currentBrickSet = GameObject.FindGameObjectWithTag("Brick");
       brickScript currentBrickSet_script = currentBrickSet.GetComponent<brickScript>();
        if (currentBrickSet_script != null)
        {
           currentBrickSet_script.zeroBricks();
        }



		//kill the paddle
        GameObject paddleToRemove = GameObject.FindGameObjectWithTag("Paddle");
        paddleToRemove.GetComponent<Renderer>().enabled = false;
        paddleToRemove.SetActive(false);

        
		if (GameObject.Find ("MusicSource") != null) {
			GameObject.Find("MusicSource").GetComponent<AudioSource>().mute = true;
			Object.Destroy(GameObject.Find("MusicSource"));
		}
		

        Object.Destroy(GameObject.Find("MusicSource"));

		// Return to Main Screen
        Invoke("loadMainMenu", 8);
	}

    void loadMainMenu() {
        Application.LoadLevel(0);
    }


    /// <summary>
    /// Defers the level change until oldLevelState is "ready", so the previous old room finishes
    /// its slide first.
    /// </summary>
    public void NextLevelLoad() {

        StartCoroutine(WaitForLevelMove());

    }
	


	/// <summary>
	/// Runs in this order: hide the HUD, maybe request an ad, retire the current bricks and room by
	/// retagging them, open the doors, work out the gem reward, advance and save the counters, push
	/// the balls down with the award, spawn the next room and start both slides.
	/// </summary>
	public void NextLevelLoadStep2() {
		Debug.Log("NEXT LEVEL State: " + newLevelState);


	Debug.Log("NEXT LEVEL TRIGGERED");
        ToggleHud(false);

            // Runs before last_level is incremented, so the ad check uses the level just cleared.
            shoudlDisplayAd();

            //Trash Current Level
        GameObject BrickParent = GameObject.FindGameObjectWithTag("BrickParent");
        // Retagging before the 2-second destroy means later lookups for "BrickParent" no longer
        // return this set while it is still around.
        BrickParent.tag = "DeadBricks";
        Object.Destroy(BrickParent, 2f);

		GameObject[] theFloors = GameObject.FindGameObjectsWithTag("Floor");
		foreach(GameObject theFloor in theFloors)
		{
        // Every object tagged Floor must carry a nextleveldoor component.
        theFloor.GetComponent<nextleveldoor>().OpenDoor();
		}

        GameObject theRoom = GameObject.FindGameObjectWithTag("Room");
        // The retagged room is destroyed by OldLevelForward once it reaches LevelPosition_old.
        theRoom.tag = "DeadRoom";

        //Next Level Items
        //Get Timer gem Reward
        int aw = getGemReward();

            //Set Counter
            last_level++;
            // Wraps around. Example: with 4 rooms, last_level goes 3, then 4, and is reset to 0.
            if (last_level == Rooms.Length)
            {
                Debug.Log("LAST LEVEL");
                last_level = 0;
            }

            last_bricks++;
            // Wrapping the brickset completes a round. The round count goes up by one, the round
            // HUD updates, and the gem award becomes 5 whatever the clear time was.
            if (last_bricks == BrickLevels.Length)
            {
                last_bricks = 0;
                // The round is read from and written to PlayerPrefs; the last_round field is not
                // updated here.
                int temp_round = PlayerPrefs.GetInt("last_round") + 1;
                PlayerPrefs.SetInt("last_round", temp_round);
                round_counter(temp_round);
                aw = 5;
            }
            level_counter(last_bricks);

            //Record Level Data
            PlayerPrefs.SetInt("last_level", last_level);
            PlayerPrefs.SetInt("last_bricks", last_bricks);
            PlayerPrefs.SetInt("is_continue", 1);
            // The running score becomes the saved score only when a level is cleared, so a
            // continue resumes from the score at the last cleared level.
            PlayerPrefs.SetInt("last_score", PlayerPrefs.GetInt("temp_score"));


            balls = GameObject.FindGameObjectsWithTag("Ball");
            foreach (GameObject aBall in balls)
            {
                Rigidbody p = aBall.GetComponent<Rigidbody>();
                // Each ball keeps its x and z velocity, and its vertical velocity is set to -9.
                p.velocity = new Vector3(p.velocity.x, -9f, p.velocity.z);
                aBall.GetComponent<ballScript>().gem_award(aw);
            }

            //Create New Level Room
            GameObject CurrentRoom = (GameObject)Instantiate(Rooms[last_level], LevelPosition_new.position, Quaternion.identity);
            GameObject CurrentBrickset = BrickLevels[last_bricks];
            GameObject CurrentBrickset_clone;
            transform.localPosition = Vector3.zero;
            CurrentBrickset_clone = (GameObject)Instantiate(CurrentBrickset, Vector3.zero, Quaternion.identity);
            CurrentBrickset_clone.transform.parent = CurrentRoom.transform;
            CurrentBrickset_clone.transform.localPosition = Vector3.zero;

            Debug.Log("NEXT LEVEL: " + last_level + " -- " + CurrentRoom + " -- " + CurrentBrickset_clone.transform);
            Debug.Log("NEXT BRICKS: " + last_bricks + " -- " + CurrentBrickset_clone + "--" + CurrentBrickset_clone.transform);
            Debug.Log("LAST LEVELS: " + theRoom + " -- " + LevelPosition_old);

            //Move Rooms
            StartCoroutine(OldLevelForward(theRoom, LevelPosition_old));
        // When the trial limit is reached, checkTrialMode ends the session and the new room is not
        // slid into place.
        if (!checkTrialMode(theRoom))
        {
            StartCoroutine(NewLevelForward(CurrentRoom, LevelPosition_current));
        }
    }

	/// <summary>
	/// Checks once per frame until the old-room slot is free.
	/// </summary>
	IEnumerator WaitForLevelMove()
	{
		while (oldLevelState != "ready") {
			Debug.Log ("WaitForLevelMove" + newLevelState);
			yield return null;
		}
		NextLevelLoadStep2();
	}


    /// <summary>
    /// Waits for the new-room slot, marks it "moving" and steps the room toward dest. The HUD is
    /// restored and the slot is freed on arrival. The loop ends because Vector3.MoveTowards returns
    /// the exact target once it is within one step.
    /// </summary>
    IEnumerator NewLevelForward(GameObject level, Transform dest) {

		while(newLevelState != "ready") {
			Debug.Log("LEVEL NOT READY FOR THIS _NEW_ ROOM " + newLevelState);
			yield return null;
		}

		newLevelState = "moving";
        float time = 0.12f;
        float elapsedTime = 0f; 

        ToggleHud(false);
		Debug.Log("***NEW LEVEL STATE " + newLevelState);

        while (level.transform.position != dest.position) {
            // Moves at 1/0.12, about 8.33 units per second. Example: a 10-unit gap takes about 1.2
            // seconds.
            level.transform.position = Vector3.MoveTowards(level.transform.position, dest.position, Time.deltaTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        ToggleHud(true);
		newLevelState = "ready";
		Debug.Log("***NEW LEVEL STATE " + newLevelState);
    }

    /// <summary>
    /// Works the same way as NewLevelForward, on oldLevelState, and destroys the room once it
    /// arrives. WaitForLevelMove depends on this slot being freed.
    /// </summary>
    IEnumerator OldLevelForward(GameObject level, Transform dest)
    {
		while(oldLevelState != "ready") {
		Debug.Log("LEVEL NOT READY FOR THIS _OLD_ ROOM " + oldLevelState);
		yield return null;
	}


oldLevelState = "moving";
        float time = 0.12f;
        float elapsedTime = 0f;
		
        ToggleHud(false);

		Debug.Log("***OLD LEVEL STATE " + oldLevelState);

		while (level.transform.position != dest.position)
        {
            level.transform.position = Vector3.MoveTowards(level.transform.position, dest.position, Time.deltaTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        ToggleHud(true);
		oldLevelState = "ready";
		Debug.Log("*** OLD LEVEL STATE " + oldLevelState);
        Destroy(level);
    }

    void shoudlDisplayAd()
    {
        // Example: with ad_interval 3, an ad is requested when last_level is 0, 3, 6 and so on.
        // The same object must carry an AdsManager.
        if (last_level % ad_interval == 0 && Ads)
        {
            gameObject.GetComponent<AdsManager>().show_ad = true;
        }
    }

    bool checkTrialMode(GameObject Room) {
        // Called after last_bricks has been incremented, so a trial ends once brickset index 3 is
        // cleared. It sets the closing text, shows no lives, clears the saved lives, stops the
        // bricks and records the score. It returns true so the new room is not moved in.
        if(last_bricks == 4 && Trial) {
            gameover_text_string = "Thanks for \nplaying the\n trial version.\n Check out\n the full\n game for \nmore fun!";

            //LIfe Reset
            life_counter(0);
            PlayerPrefs.SetInt("continue_lives", 0);

            //ZeroBricks
            GameObject currentBrickSet = GameObject.FindGameObjectWithTag("Brick");
            brickScript currentBrickSet_script = currentBrickSet.GetComponent<brickScript>();
            if (currentBrickSet_script != null)
            {
                currentBrickSet_script.zeroBricks();
            }

            //Record Local Score
            AddLocalScore();
            return true; 
        }
        return false;
    }

	public void life_counter(int lives) {
		// Zero or negative lives are shown as "X".
		if(lives > 0) {
            lifeGUI.text = lives.ToString();
		} else {
            lifeGUI.text = "X";
            lives = 0;
		}
        
        

	}

	public void score_counter(int score) {
		scoreGUI.text = score.ToString();
	}

	/// <summary>
	/// Shows a one-based number, so index 0 appears as "Level: 1".
	/// </summary>
	public void level_counter(int level) {
		level = level + 1;
		levelGUI.text = "Level: " + level.ToString();
	}

	public void round_counter(int round) {
		round = round + 1;
		roundGUI.text = "Round: " + round.ToString();
	}

	/// <summary>
	/// Adds to the running last_score field, which started from the saved score. It refreshes both
	/// game-over strings and saves the total under temp_score, which level clears and AddLocalScore
	/// read.
	/// </summary>
	public void AddPoint(int v) {
		last_score += v;
		scoreGUI.text = last_score.ToString();
		gameover_text.text = string.Empty;
        
            gameover_text.text = "Game Over\nScore " + last_score.ToString();
		// Has to be done this way because the TEXT still changes on mobile platforms
		gameover_text_string = string.Empty;
		gameover_text_string = "Game Over\nScore " + last_score.ToString();


        PlayerPrefs.SetInt("temp_score",last_score);

	}



	/// <summary>
	/// Needs an object named "ScoreBoard". The state is applied to the renderers of that object and
	/// its active children.
	/// </summary>
	public void ToggleHud(bool state) {
       

        Renderer[] rends = GameObject.Find("ScoreBoard").GetComponentsInChildren<Renderer>();
            foreach (Renderer r in rends)
        {
            r.enabled = state;
        }
    }

	/// <summary>
	/// Reward bands by clear time: up to 5 s gives 4, up to 8 s gives 3, up to 17 s gives 2, up to
	/// 28 s gives 1, and anything longer gives 0. Example: 12.4 s gives 2. The timer restarts for
	/// the next level.
	/// </summary>
	private int getGemReward()
	{
		//Get Timer gem Reward
		int aw;
		if(levelTimer <= 5){
			aw = 4;
		}else if(levelTimer <= 8){
			aw = 3;
		}else if(levelTimer <= 17){
			aw = 2;
		}else if(levelTimer <= 28){
			aw = 1;
		}else {
			aw = 0;
		}
		//Reset timer
		levelTimer = 0f;

		//Perfect Round
		if(last_bricks == 4 && PlayerPrefs.GetInt("last_round") == 0) {
			aw = 5;
		}
		return aw;
	}

	/// <summary>
	/// Inserts temp_score into a five-slot table kept as HScore0..4 and HScoreName0..4. A higher
	/// carried score takes a slot and the displaced entry is carried down; ties leave the stored
	/// entry above. An empty slot takes the carried entry, and 0 with an empty name is carried on.
	/// Example: with 50, 30 and an empty slot, a score of 40 gives 50, 40, 30.
	/// </summary>
	public void AddLocalScore()
	{
		string prefName = "HScore";
		string prefName2 = "HScoreName";
		string prefName3 = "PlayerName";
		string currPlayer = PlayerPrefs.GetString(prefName3);
		int tempScore = PlayerPrefs.GetInt("temp_score");
		
		for (int i = 0; i < 5; i++) {
			if (PlayerPrefs.HasKey(prefName + i)) {
				if (PlayerPrefs.GetInt(prefName + i) < tempScore){
					int bkup_highscore = PlayerPrefs.GetInt(prefName + i);
					string bkup_highscore_name = PlayerPrefs.GetString(prefName2 + i);
					PlayerPrefs.SetInt(prefName + i, tempScore);
					PlayerPrefs.SetString(prefName2 + i, currPlayer);
					tempScore = bkup_highscore;
					currPlayer = bkup_highscore_name;
				}
			}
			else
			{
				PlayerPrefs.SetInt(prefName + i, tempScore);
				PlayerPrefs.SetString(prefName2 + i, currPlayer);
				tempScore = 0;
				currPlayer = string.Empty;
			}
		}
	}
}
