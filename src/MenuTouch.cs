/*
 * Handles main-menu selection by passing the object hit to inputSelection, from a touch release, a
 * mouse press or GazeMenu's gaze timer. Start restores sound, music, continue and debug state from
 * PlayerPrefs and fills the high-score list. The high-score and help panels slide between
 * panel_origin and panel_dest in coroutines, and hs_enabled and help_enabled keep each open button
 * idle until panel_down clears them. Selections are told apart only by the tag of the object hit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuTouch : MonoBehaviour
{
    //Menu input handler - on screen input, gaze, keyboard
    public bool Trial;
    public bool Ads;

    public bool Blackberry;
    public bool Android;
    public bool IOS;
    public bool VR;
    public bool PC;

    public bool GazeControl;

    /// <summary>
    /// Indexed by meaning: 0 music on, 1 music off, 2 sound off, 3 sound on, so at least four
    /// entries are needed.
    /// </summary>
    public Material[] materials;
    
    public GameObject continuedisabled;
    public GameObject options;
    public GameObject debug;
    public GameObject musicsource;

    public AudioClip menusound;

    public Transform panel_origin;
    public Transform panel_dest;
    public float panel_speed;

    //Settings - defaulted to on until the unit says its off. If this is the first time someone boots up, no prefs
    public int sfx_enabled;
    public int music_enabled = 1;
    public int last_level;
    public int last_round;
    public int last_bricks;
    public int is_continue;
    public int continue_lives;
    public int debug_on_pref;

    public GameObject sound_toggle;
    public GameObject music_toggle;

    public TextMesh hscore_text;
    public TextMesh hscore_text_bg;

    public TextMesh help_text;
    public TextMesh help_text_bg;
    /// <summary>
    /// Help panel page counter: 0 shows tips next, 1 credits, 2 closes the panel.
    /// </summary>
    private int help_page;

    public bool panel_action;
    private bool hs_enabled;
    private bool help_enabled;

    //variables for pausing the audio in the level
    private float main_audio_volume;

    public bool debug_enabled; //Toggle Debug variables

    void Awake ()
	{

        Cursor.visible = true;
        // Keeps the object named MusicSource alive across scene loads so its music carries on into
        // the next scene.
        DontDestroyOnLoad (GameObject.Find ("MusicSource")); 

    }
    //----------------------------------------------------
    void Start ()
	{
        if (Blackberry)
        {
            GameObject.Find("bbb").GetComponent<Renderer>().enabled = true;
        }

       
        if (!Ads)
		{
			// With ads off, tells the AdsDisplay component to skip; needs an object named
			// AdDisplay.
			GameObject.Find ("AdDisplay").GetComponent <AdsDisplay> ().Skip ();
		}

		//set dem prefs brah

		//--------------------------
	
		sfx_enabled = PlayerPrefs.GetInt ("sfx_enabled");
		// Music is set on at every start; the saved music_enabled key is not read here.
		music_enabled = 1;

        last_level = PlayerPrefs.GetInt("last_level");
		last_bricks = PlayerPrefs.GetInt("last_bricks");
		last_round = PlayerPrefs.GetInt("last_round");
		is_continue = PlayerPrefs.GetInt("is_continue");

		Debug.Log("Last_Level "+last_level);

		//debug stuff
		int debug_pref = PlayerPrefs.GetInt ("debug_on");

		// PlayerPrefs.GetInt yields 0 for a missing key, so on a first run sound counts as off and
		// shows materials[2].
		if (sfx_enabled == 0)
		{
			sound_toggle.transform.GetComponent<Renderer>().sharedMaterial = materials[2];
		}
		else
		{
			sound_toggle.transform.GetComponent<Renderer>().sharedMaterial = materials[3];
		}

		if (music_enabled == 1)
		{
            
			music_toggle.transform.GetComponent<Renderer>().sharedMaterial = materials[0];
            musicsource.GetComponent<AudioSource>().mute = false;
		}
		else
		{
			music_toggle.transform.GetComponent<Renderer>().sharedMaterial = materials[1];
            musicsource.GetComponent<AudioSource>().mute = true;
		}


		// is_continue stays 0 until progress is saved; the active continuedisabled object then
		// also blocks the Continue branch in inputSelection.
		if (is_continue == 0)
		{
			continuedisabled.SetActive (true);
		}
		else
		{
			continuedisabled.SetActive (false);
		}

		// debug_on_pref starts at 0, so this call takes toggle_debug's on path and re-creates the
		// debug object from the saved setting.
		if (debug_pref == 1)
		{
			toggle_debug ();
		}

        musicsource.GetComponent<AudioSource>().Play();

		string score_text = "HScore";
		string score_name_text = "HScoreName";
		hscore_text.text = string.Empty;
		hscore_text_bg.text = string.Empty;
		// Builds five lines from keys HScore0 to HScore4, e.g. "1: 1200"; missing keys show 0, and
		// the background text gets the same lines.
		for (int hs_i=0;hs_i < 5; hs_i++)
		{
			Debug.Log(hs_i+": "+PlayerPrefs.GetInt(score_text+hs_i));

			hscore_text.text += (hs_i+1) + ": "+PlayerPrefs.GetInt(score_text+hs_i)+"\n";
			hscore_text_bg.text += (hs_i+1) + ": "+PlayerPrefs.GetInt(score_text+hs_i)+"\n";
									
		}


	}
    //----------------------------------------------------
    void Update()

	{
		if (Input.GetKey(KeyCode.Escape))
		{
			//gameno buddyo.
			Application.Quit();
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			//gameno buddyo.
			Application.Quit();
		}

		// Walks every touch, so several fingers lifted in one frame can each make a selection.
		foreach (Touch touch in Input.touches)
		{
			
			// Touch selects on release, while the mouse selects on press; a press that a touch makes
			// is left to the release.
			if (touch.phase == TouchPhase.Ended) 
			{
				
				//only return for non UI stuff and only should be called on device
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit))
				{	
					inputSelection(hit.collider.gameObject);
					
				}
				
			}
		}

		// use mouse lookie if we are on a non-mobile device

		if (Input.GetMouseButtonDown(0) && Input.touches.Length == 0) {

			// Ray from the camera through the cursor; the first collider hit is passed on whatever
			// its layer.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay (transform.position, Input.mousePosition, Color.green);
			Debug.DrawRay(ray.origin, ray.direction * 10, Color.green);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				inputSelection(hit.collider.gameObject);
				
			} 
		}
	}
    //----------------------------------------------------
    public void inputSelection (GameObject hit)
	{
		// hit must not be null; each tag test is independent, so only the branch matching the tag
		// acts.
		if (hit.transform.tag == "NewGame")
		{
			// Zeroes all saved progress keys so the next scene starts from scratch and Continue
			// shows as disabled on the next menu start.
			PlayerPrefs.SetInt("is_continue",0); //disable the continue button just in case
            PlayerPrefs.SetInt("last_level",0);
			PlayerPrefs.SetInt("last_bricks",0);
			PlayerPrefs.SetInt("last_round",0);
			PlayerPrefs.SetInt("last_score",0);
			PlayerPrefs.SetInt("continue_lives",0); //player doesn't start with 6 lives.
			// Loads the scene after the current one in build order, then hides the menu groups and
			// shows the loading renderer.
			Application.LoadLevel (Application.loadedLevel+1);
			GameObject.Find("BrickOptions").SetActive(false);
			GameObject.Find("Options").SetActive(false);

            GameObject.Find("Loading").GetComponent<Renderer>().enabled = true;
        }
		
		if (hit.transform.tag == "GUI_Watermark")
		{
			// Opens an external web page in the system browser.
			Application.OpenURL ("http://galnotra.com");
		}
		
		if (hit.transform.tag == "Continue")
		{
			// Set in Start from is_continue, so an active blocker means there is no saved game.
			if (continuedisabled.activeInHierarchy)
			{
				Debug.Log("Theres no save point");
			}
			else
			{
				Application.LoadLevel (Application.loadedLevel+1);
				GameObject.Find("BrickOptions").SetActive(false);
				GameObject.Find("Options").SetActive(false);

                GameObject.Find("Loading").GetComponent<Renderer>().enabled = true;
            }
        }
		
		if (hit.transform.tag == "GUI_SoundToggle")
		{
			// Flips the button material and the saved key together, then rereads the key so the
			// field matches what was stored.
			if (sfx_enabled == 0)
			{
				hit.transform.GetComponent<Renderer>().sharedMaterial = materials[3];
				PlayerPrefs.SetInt("sfx_enabled",1);
				sfx_enabled = PlayerPrefs.GetInt("sfx_enabled");
			}
			else
			{
				hit.transform.GetComponent<Renderer>().sharedMaterial = materials[2];
				PlayerPrefs.SetInt("sfx_enabled",0);
				sfx_enabled = PlayerPrefs.GetInt("sfx_enabled");
			}
		}

		if (hit.transform.tag == "GUI_MusicToggle")
		{
			// Same flip as sound, plus muting or unmuting the AudioSource on musicsource.
			if (music_enabled == 0)
			{
				hit.transform.GetComponent<Renderer>().sharedMaterial = materials[0];
				PlayerPrefs.SetInt("music_enabled",1);
				music_enabled = PlayerPrefs.GetInt("music_enabled");
                musicsource.GetComponent<AudioSource>().mute = false;
			}
			else
			{
				hit.transform.GetComponent<Renderer>().sharedMaterial = materials[1];
				PlayerPrefs.SetInt("music_enabled",0);
				music_enabled = PlayerPrefs.GetInt("music_enabled");
                musicsource.GetComponent<AudioSource>().mute = true;
			}
		}

        // hs_enabled blocks a second open while the panel is up or moving; panel_down clears it.
        if (hit.transform.tag == "GUI_HighScore" && hs_enabled == false)
        {
            hs_enabled = true;
            // Hides the options group so only the panel can be hit; panel_down turns it back on.
            options.SetActive(false);
            GameObject hs = GameObject.FindGameObjectWithTag("HighScores");

            StartCoroutine(panel_up(hs));
               
        }

        // Tapping the open panel closes it; its collider only comes on after panel_up arrives.
        if (hit.transform.tag == "HighScores")
        {
            GameObject hs = GameObject.FindGameObjectWithTag("HighScores");

            StartCoroutine(panel_down(hs));
        }
        // Fills the first help page on open; later taps on the panel step through help_page.
        if (hit.transform.tag == "GUI_Help" && help_enabled == false) //no live readjustments
            {
                help_enabled = true;
                options.SetActive(false);
                GameObject hs = GameObject.FindGameObjectWithTag("Help");

                StartCoroutine(panel_up(hs));

                help_text.text = string.Empty;
                //The beginning - overview
                help_text.text += "Keep the ball in play by hitting\nit with the paddle. You can\ndirect the ball with the paddle.\n";
                help_text.text += "\nDestroy all of the bricks to \ne to the next level.";
                help_text.text += "\n\nBeat levels quickly to earn gems\n";
                help_text.text += "\nThe game will never end, but \nit will get harder...\n";
                help_text.text += "\nHow far will you get?\n";

                // The background text mirrors the front text, so every page sets both.
                help_text_bg.text = help_text.text;


            }

            if (hit.transform.tag == "Help")
            {
                GameObject hs = GameObject.FindGameObjectWithTag("Help");

                // The order of checks gives the sequence: opening page, then tips at 0, credits at
                // 1, close at 2.
                if (help_page == 1)
                {
                    help_text.text = string.Empty;
                    help_text.text += "\b(c)2014 GalnoTra.com\n\nCredits:\n\n";
                    help_text.text += "\"Disco con Tutti\" Kevin MacLeod \n(incompetech.com)\n";
                    help_text.text += "Licensed under \nCreative Commons: \nBy Attribution 3.0\n\n";
                    help_text.text += "Millennium Fountain Bricks\nPhoto by Mara Lindqvist\n";
                    help_text.text += "www.lindqvist-photo.example\n";
                
                    help_text_bg.text = help_text.text;

                    help_page++;
                }
                else if (help_page == 0)
                {
                    help_text.text = string.Empty;
                    help_text.text += "You can quit the game at any\ntime and pick up where you\nleft off...";
                    help_text.text += "\n\nRemember,\n\nGems = More Points\nMore Points = More Lives";
            
                    help_text_bg.text = help_text.text;
                    help_page++;
                }
                else if (help_page == 2)
                {
                    // Reset so the next open starts from the tips page again.
                    help_page = 0;
                    StartCoroutine(panel_down(hs));
                }
            }
        if (hit.transform.tag == "GUI_Debug")
        {
            toggle_debug();
        }

    }
    /// <summary>
    /// Moves the panel to panel_dest with a step cap of elapsedTime/10 per frame, so it starts
    /// still and speeds up: after one second the cap is 0.1 units per frame. The collider is
    /// enabled only on arrival.
    /// </summary>
    private IEnumerator panel_up(GameObject hs)
    {
        GetComponent<AudioSource>().PlayOneShot(menusound);

        float time = 10f;
        float elapsedTime = 0;

        // Exact equality ends the loop because MoveTowards returns the target itself once it is
        // within the step.
        while (hs.transform.position != panel_dest.position)
        {
            hs.transform.position = Vector3.MoveTowards(
                hs.transform.position,
                panel_dest.position,
                elapsedTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        hs.GetComponent<Collider>().enabled = true;
    }

    private IEnumerator panel_down(GameObject hs)
    {

        GetComponent<AudioSource>().PlayOneShot(menusound);

        // Disabled first so taps during the slide cannot start another close.
        hs.GetComponent<Collider>().enabled = false;

        float time = 10f;
        float elapsedTime = 0;

        while (hs.transform.position != panel_origin.position)
        {
            hs.transform.position = Vector3.MoveTowards(
                hs.transform.position,
                panel_origin.position,
                elapsedTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        // Restored only after arrival, so the open buttons return once the panel is home.
        options.SetActive(true);
        hs_enabled = false;
        help_enabled = false;
    }

    /// <summary>
    /// Slides the panel along its local z by 3.76*deltaTime per frame for about 0.6 seconds,
    /// roughly 2.26 units, then enables its collider.
    /// </summary>
    private IEnumerator HSup(GameObject hs)
    {
        GetComponent<AudioSource>().PlayOneShot(menusound);

        bool moving = true;

        float r = 0;

        while (r < .6)
        {
            hs.transform.Translate(Vector3.Lerp(Vector3.zero, new Vector3(0, 0, -1.88f), 2 * Time.deltaTime), Space.Self);

            yield return null;

            // Added after the yield, so the first frame's movement is not counted toward the 0.6
            // seconds.
            r += Time.deltaTime;
        }
        hs.GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Mirror of HSup: about 2.26 units along local +z, then restores options and clears both panel
    /// flags.
    /// </summary>
    private IEnumerator HSdown(GameObject hs)
    {
        GetComponent<AudioSource>().PlayOneShot(menusound);

        hs.GetComponent<Collider>().enabled = false;
        float r = 0;
        while (r < .6)
        {
            hs.transform.Translate(Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 1.88f), 2 * Time.deltaTime), Space.Self);
            yield return null;

            r += Time.deltaTime;

        }
        options.SetActive(true);
        hs_enabled = false;
        help_enabled = false;
    }
    /// <summary>
    /// Flips the debug object and the saved debug_on key together; debug_on_pref holds the state
    /// for this session.
    /// </summary>
    public void toggle_debug()
    {

        if (debug_on_pref == 0)
        {
            Instantiate(debug);
            //prefs show on
            PlayerPrefs.SetInt("debug_on", 1);
            debug_on_pref = PlayerPrefs.GetInt("debug_on");
        }
        else
        {
            // Removes whichever object carries the debug tag, so the spawned copy needs that tag
            // to be found.
            Destroy(GameObject.FindGameObjectWithTag("debug"));
            //prefs show off
            PlayerPrefs.SetInt("debug_on", 0);
            debug_on_pref = PlayerPrefs.GetInt("debug_on");
        }
    }
}
