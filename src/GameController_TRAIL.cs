/*
 * Runs a trial session built around one attachedBall, with no ball counting or life loss. Awake
 * restores the saved room, brickset, round and score and spawns the room with its brickset.
 * NextLevelLoad does the whole level change at once: it retires the old room and bricks, gives the
 * ball gems by clear time, advances the counters with wraparound, saves them, spawns the next room
 * and slides both rooms together. Each completed round also makes the ball slightly lighter.
 */
using UnityEngine;
using System.Collections;

public class GameController_TRAIL : MonoBehaviour
{
    public GameObject[] Rooms;
    public GameObject[] BrickLevels;
    /// <summary>
    /// Must carry a Rigidbody and a ballScript, because NextLevelLoad uses both.
    /// </summary>
    public GameObject attachedBall;

    public Transform LevelPosition_current;
    public Transform LevelPosition_old;
    public Transform LevelPosition_new;
    public Transform BrickPosition;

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

    private bool pause;
    private float levelTimer;
    private int r, b;

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(GameObject.Find("MusicSource"));

        // A missing key reads as 0, so a first run starts from the first room and brickset.
        last_level = PlayerPrefs.GetInt("last_level");
        last_bricks = PlayerPrefs.GetInt("last_bricks");
        last_round = PlayerPrefs.GetInt("last_round");
        last_score = PlayerPrefs.GetInt("last_score");

        PlayerPrefs.SetInt("temp_score", last_score);
        score_counter(last_score);
        round_counter(last_round);
        level_counter(last_bricks);

        //Initiate Level
        GameObject CurrentRoom = (GameObject)Instantiate(Rooms[last_level], LevelPosition_current.position, Quaternion.identity);
        GameObject CurrentBrickset = BrickLevels[last_bricks];
        GameObject CurrentBrickset_clone;
        transform.localPosition = Vector3.zero;
        CurrentBrickset_clone = (GameObject)Instantiate(CurrentBrickset, Vector3.zero, Quaternion.identity);
        CurrentBrickset_clone.transform.parent = CurrentRoom.transform;

        //Timer
        levelTimer = 0f;

        // Zeroing the local position after parenting puts the brickset at the room's origin.
        CurrentBrickset_clone.transform.localPosition = Vector3.zero;
    }

    void Start()
    {
        PlayerPrefs.SetInt("is_continue", 1);
    }

    // Update is called once per frame
    void Update()
    {
        //Detect Pause
        if (Input.GetKeyDown("p") && !pause)
        {
            paused_text.GetComponent<Renderer>().enabled = true;
            paused_textbg.GetComponent<Renderer>().enabled = true;
            // Time.deltaTime is 0 while paused, so levelTimer does not advance.
            Time.timeScale = 0;
            pause = true;

        }
        else if (Input.GetKeyDown("p") && pause)
        {
            paused_text.GetComponent<Renderer>().enabled = false;
            paused_textbg.GetComponent<Renderer>().enabled = false;
            Time.timeScale = 1;
            pause = false;
        }

        //Record Timer
        levelTimer += Time.deltaTime;

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }


    /// <summary>
    /// Retags and schedules the destruction of the current bricks and room, awards gems, advances
    /// the counters, saves the level data, spawns the next room and starts both slides in the same
    /// frame.
    /// </summary>
    public void NextLevelLoad()
    {

        //Trash Current Level
        GameObject BrickParent = GameObject.FindGameObjectWithTag("BrickParent");
        BrickParent.tag = "DeadBricks";
        Destroy(BrickParent, 2f);

        GameObject theRoom = GameObject.FindGameObjectWithTag("Room");
        theRoom.tag = "DeadRoom";
        // The old room is destroyed on a fixed 1.5-second timer rather than when its slide ends.
        Destroy(theRoom, 1.5f);

        //Next Level Items

        //Give a reward based on how fast the level was picked

        Rigidbody aBall = attachedBall.GetComponent<Rigidbody>();
        aBall.velocity = new Vector3(aBall.velocity.x, -9f, aBall.velocity.z);

        int aw;
        // Same bands as getGemReward in the main controller. Example: 6.0 s gives 3.
        if (levelTimer <= 5)
        {
            aw = 4;
        }
        else if (levelTimer <= 8)
        {
            aw = 3;
        }
        else if (levelTimer <= 17)
        {
            aw = 2;
        }
        else if (levelTimer <= 28)
        {
            aw = 1;
        }
        else
        {
            aw = 0;
        }
        attachedBall.GetComponent<ballScript>().gem_award(aw);

        levelTimer = 0f;

        //A perfect round has 5 gems
        if (last_bricks == 4 && PlayerPrefs.GetInt("last_round") == 0)
        {
            attachedBall.GetComponent<ballScript>().gem_award(5);
        }

        //Set Counter
        if (last_level + 1 == Rooms.Length)
        {
            last_level = 0;
        }
        else
        {
            last_level++;
        }

        // A completed round gives 5 more gems and lowers the ball's mass by 0.05, kept within 0.05
        // to 1.0. Example: 1.0 becomes 0.95; at 0.05 it stays put.
        if (last_bricks + 1 == BrickLevels.Length)
        {
            last_bricks = 0;
            int temp_round = PlayerPrefs.GetInt("last_round") + 1;
            PlayerPrefs.SetInt("last_round", temp_round);
            round_counter(temp_round);
            attachedBall.GetComponent<ballScript>().gem_award(5);

            aBall.mass = Mathf.Clamp(aBall.mass - 0.05f, 0.05f, 1.0f);
        }
        else
        {
            last_bricks = last_bricks + 1;
        }
        level_counter(last_bricks);

        //Record Level Data
        PlayerPrefs.SetInt("last_level", last_level);
        PlayerPrefs.SetInt("last_bricks", last_bricks);
        PlayerPrefs.SetInt("is_continue", 1);


        //Create New Level Room
        GameObject CurrentRoom = (GameObject)Instantiate(Rooms[last_level], LevelPosition_new.position, Quaternion.identity);
        GameObject CurrentBrickset = BrickLevels[last_bricks];
        GameObject CurrentBrickset_clone;
        transform.localPosition = Vector3.zero;
        CurrentBrickset_clone = (GameObject)Instantiate(CurrentBrickset, Vector3.zero, Quaternion.identity);
        CurrentBrickset_clone.transform.parent = CurrentRoom.transform;
        CurrentBrickset_clone.transform.localPosition = Vector3.zero;
        CurrentBrickset_clone.transform.parent = CurrentRoom.transform;

        //Move Rooms
        StartCoroutine(LevelForward(CurrentRoom, LevelPosition_current));
        StartCoroutine(LevelForward(theRoom, LevelPosition_old));

        // The running score becomes the saved score only once the level change has been set up.
        PlayerPrefs.SetInt("last_score", PlayerPrefs.GetInt("temp_score"));

    }

    IEnumerator LevelForward(GameObject level, Transform dest)
    {
        float time = 0.12f;
        float elapsedTime = 0f;

        while (level.transform.position != dest.position)
        {
            // Moves at about 8.33 units per second, because the step is Time.deltaTime divided by
            // 0.12.
            level.transform.position = Vector3.MoveTowards(level.transform.position, dest.position, Time.deltaTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;

        }
    }

    public void life_counter(int lives)
    {
        // Any non-zero count, negative included, is shown as a number. The count is also saved as
        // continue_lives.
        if (lives != 0)
        {
            lifeGUI.text = lives.ToString();
        }
        else
        {
            lifeGUI.text = "X";
        }

        PlayerPrefs.SetInt("continue_lives", lives);
    }

    public void score_counter(int score)
    {
        scoreGUI.text = "Score: " + score.ToString();
    }

    public void level_counter(int level)
    {
        level = level + 1;
        levelGUI.text = "Level: " + level.ToString();
    }

    public void round_counter(int round)
    {
        round = round + 1;
        roundGUI.text = "Round: " + round.ToString();
    }

    /// <summary>
    /// Adds to the running score, refreshes the HUD and the trial's game-over text, and saves the
    /// total under temp_score.
    /// </summary>
    public void AddPoint(int v)
    {
        last_score += v;
        scoreGUI.text = "Score: " + last_score.ToString();
        gameover_text.text = string.Empty;

        gameover_text.text = "Game Over\nScore " + last_score.ToString() + " \nThanks for playing the trial version\n Check out the full game for more fun!";


        PlayerPrefs.SetInt("temp_score", last_score);
    }

    /// <summary>
    /// Ranks the last_score key, which NextLevelLoad copies from temp_score, so points scored since
    /// the last level change are not counted. Insertion works as in the main controller: a higher
    /// score takes a slot and the old entry moves down, and an empty slot takes the carried entry.
    /// </summary>
    public void AddLocalScore()
    {
        string prefName = "HScore";
        string prefName2 = "HScoreName";
        string prefName3 = "PlayerName";
        string currPlayer = PlayerPrefs.GetString(prefName3);
        int tempScore = PlayerPrefs.GetInt("last_score");

        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.HasKey(prefName + i))
            {
                if (PlayerPrefs.GetInt(prefName + i) < tempScore)
                {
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
