/*
 * Runs one ball of a brick-breaking game, working with Unity physics and the scene's
 * GameController. Setup hides the ball at (0,9,0). A delayed launch then waits until the
 * controller's newLevelState reads "ready", pushes the ball down, and turns on its collider a
 * little later. While the ball flies, FixedUpdate clamps its speed and Update resets it when it
 * leaves the play box. Trigger hits on bricks roll for a coin and a power-up, while solid hits
 * play effects and feed a counter that breaks up repeated bad bounce angles. A death-field hit
 * either removes the ball after two seconds or, with no lives left, plays the long death animation
 * that destroys it.
 */
using UnityEngine;
using System.Collections;

public class ballScript : MonoBehaviour 
{
	/// <summary>
	/// Speed band that FixedUpdate enforces on the non-kinematic body. With these defaults, a
	/// velocity of magnitude 12 is scaled down to 10 and one of 2 is raised to 4, keeping its
	/// direction.
	/// </summary>
	public float maxSpeed = 10f;
	public float minSpeed = 4f;
	public GameObject particleBlock;
	public GameObject particleSpark;
	public GameObject heart;
	public GameObject gem;
	public GameObject Coin; 
	public GameObject biggem; 
	public GameObject multiBall; 
	
	public AudioClip bounce;
	public AudioClip alert;
	public AudioClip launch;
	public AudioClip zap;
	public AudioClip deadpower;
	public AudioClip oneup;
	public AudioClip gemup;
	public AudioClip largeballSound;
	public AudioClip[] brickDeath;
	
	/// <summary>
	/// Bounce-angle threshold in degrees for calculateBounce. A hit whose angle to the contact
	/// normal falls below it counts as bad, and a hit above it clears the count.
	/// </summary>
	public float minAngle = 170f;
	/// <summary>
	/// Running count of bad bounces. calculateBounce corrects the ball when it reaches 10, and a
	/// death-field hit sets it back to zero.
	/// </summary>
	private int minAngleCount = 0;
	/// <summary>
	/// Tally of how many times calculateBounce has forced the ball downward.
	/// </summary>
	private int minAngleCorrect = 0;
	
	/// <summary>
	/// Number of frames each particle coroutine keeps spawning. DeathAnim multiplies it by 8 and 5
	/// for its bursts.
	/// </summary>
	public float num_particles;
	/// <summary>
	/// How far below the main camera's height the death and confetti blocks appear.
	/// </summary>
	public float particleDistance;
	
	private Light[] lights;
	private bool death_hit = false;
	
	/// <summary>
	/// Length in seconds and peak offset of the shake coroutines. On a death-field hit with lives
	/// left, duration must stay under the 2-second destroy delay, or shakeCamera stops before it
	/// puts the camera back.
	/// </summary>
	public float duration=0.5f;
	public float speed=1.0f;
	public float magnitude=0.1f;

	private Vector4 ballColor;

	/// <summary>
	/// Score step for an extra life. oneup_check uses it as a modulo divisor, so it must not be
	/// zero or that check throws.
	/// </summary>
	public int oneup_interval;
	/// <summary>
	/// True while a LargeBall scale-up started by largeball_check is running, so another roll
	/// cannot stack a second doubling.
	/// </summary>
	private bool largeball_active=false;
	
	//Get Hub components
	private GameObject controller;
	private GameController gameController;
	
	private GameObject paddle;
	private paddleScript paddleScript;
	
	void Awake()
	{
		// Both lookups go by exact object name and run in Awake, so gameController is set before
		// Start's setupBall uses it. If either object is missing, Find returns null and the
		// GetComponent call throws.
		controller = GameObject.Find ("GameController");
		gameController = controller.GetComponent <GameController>();
		
		paddle = GameObject.Find ("paddle");
		paddleScript = paddle.GetComponent <paddleScript>();

	}
	
	// Use this for initialization
	void Start ()
	{
		setupBall ();
	}
	
	void FixedUpdate()
	{
		// Clamping applies only to a non-kinematic body, so a ball made kinematic after game over
		// is left alone. A zero velocity normalizes to zero, so the minimum cannot restart a ball
		// that has stopped.
		if(!GetComponent<Rigidbody>().isKinematic)
		{
			//Keep Max Speed
			if(GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
			
			//Keep Minimum Speed - Generally ball should not need a boost as speed stays fairly consistent
			if(GetComponent<Rigidbody>().velocity.magnitude < minSpeed)
				GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * minSpeed;
		}
	}
	
	void Update()
	{
	
		//Check if gameController has Game Over flag, if so hide and remove the ball (the one playing
		//the death animation removes itself when it ends)
		if (gameController.isGameOver && !death_hit)
		{
			// With collider, renderer and physics all off, the ball stops interacting at once and
			// is destroyed three seconds later.
			GetComponent<Collider>().enabled = false;
			GetComponent<Renderer>().enabled = false;
			GetComponent<Rigidbody>().isKinematic = true;
			Destroy (gameObject,3);
		}
		
		// Leaving a box of ±100 on x and z, or ±30 on y, counts as lost, and the ball is set up
		// again instead of destroyed. For example, a ball at y = -31 returns to (0,9,0) and
		// relaunches a second later.
		if(transform.position.x > 100 || transform.position.x < -100)
		{
			setupBall ();
		}
		
		if(transform.position.z > 100 || transform.position.z < -100)
		{
			setupBall ();
		}
		
		if(transform.position.y > 30 || transform.position.y < -30)
		{
			setupBall ();
		}
	}
	
	/// <summary>
	/// Starts the ten-second scale-up directly, without the largeball_active test that
	/// largeball_check applies.
	/// </summary>
	public void enableLargeBall()
	{ 
		StartCoroutine(LargeBall());
	}
	
	/// <summary>
	/// Doubles the ball's scale for ten seconds and then halves it, so a scale of 1 goes to 2 and
	/// back to 1. Because it halves whatever the scale is at that moment, the original size returns
	/// only if nothing else rescales the ball in between. It clears largeball_active when done.
	/// </summary>
	IEnumerator LargeBall()
	{
		
		GetComponent<AudioSource>().PlayOneShot(largeballSound);
		transform.localScale = transform.localScale * 2;
		yield return new WaitForSeconds(10);
		transform.localScale = transform.localScale / 2;
		largeball_active=false;		
	}
	
	/// <summary>
	/// Puts the ball back at its launch point, hidden and without a collider, tints it, and
	/// schedules launchBall one second later. The color comes from gameController.setBallColor and
	/// goes to two trail materials and the body's outline, so the ball needs a child named "trail"
	/// with at least two materials.
	/// </summary>
	public void setupBall()
	{
		GetComponent<AudioSource>().PlayOneShot(launch);
		
		//Set Ball Color
		ballColor = gameController.setBallColor();
		
		/*****************************************************************/
        //set the color for the ball's tail.
		//set the colors applied in the tints to the material here.
		TrailRenderer trail = transform.Find("trail").GetComponent<TrailRenderer>();
		trail.time = 1.3f;
		trail.materials[0].SetColor("_TintColor", ballColor);
		trail.materials[1].SetColor("_TintColor", ballColor);

		Renderer rend = GetComponent<Renderer>();
		rend.material.SetColor("_OutlineColor", ballColor);
		
		/*****************************************************************/
		
		GetComponent<Collider>().enabled = false;
		
		GetComponent<Renderer>().enabled = false;
		
		// The ball waits at rest at its launch point, inside the bounds Update checks, so one
		// trip out of bounds sets it up once.
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		transform.position = new Vector3(0,9,0);
		
		// Called by name after one second; the launch itself then waits on the level state.
		Invoke("launchBall", 1);
	}
	
	public void launchBall()
	{
		
		StartCoroutine("launchBallWhenReady");
	}
	
	/// <summary>
	/// Polls once per frame until gameController.newLevelState equals "ready", logging every frame
	/// it waits. A level that never reaches that state keeps the ball hidden at its launch point.
	/// Once ready, it turns physics on, shows the ball and pushes it straight down with a force of
	/// 400.
	/// </summary>
	IEnumerator launchBallWhenReady()
	{
		Debug.Log("LEVEL READY FOR THIS BALL? " + gameController.oldLevelState + "---" + gameController.newLevelState);
		
		while (gameController.newLevelState != "ready")
		{
			Debug.Log("LEVEL NOT READY FOR THIS BALL " + gameController.oldLevelState + "---" + gameController.newLevelState);
			yield return null;
		}
		
		Debug.Log("LEVEL READY FOR THIS BALL");
		
		transform.position = new Vector3(0,9,0);
		// isKinematic is cleared before AddForce because force applied to a kinematic body has no
		// effect.
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Renderer>().enabled = true;
		GetComponent<Rigidbody>().AddForce(0,-400,0);
		
		// The collider comes on 0.6 seconds into flight, so during that window the ball passes
		// through anything it meets.
		Invoke("enableCollider", 0.6f);
		
	}
	
	void enableCollider()
	{
		GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Public entry point that starts the death animation from another script.
	/// </summary>
	public void DeathAnimFunc()
	{
		StartCoroutine(DeathAnim());	
	}
	
	/// <summary>
	/// Reads the stored "temp_score" value and grants a life, with a sound and a heart effect, when
	/// that value is a multiple of oneup_interval or exactly 900. For example, with an interval of
	/// 1000, scores of 900, 1000 and 2000 pass and 950 does not.
	/// </summary>
	public void oneup_check()
	{
		if((PlayerPrefs.GetInt("temp_score") % oneup_interval) == 0 || PlayerPrefs.GetInt("temp_score") == 900)
		{	
				gameController.addLife();

				GetComponent<AudioSource>().PlayOneShot(oneup);
				// The heart spawns at the ball, turned 180 degrees on y, and is removed three
				// seconds later.
				GameObject heartperf = (GameObject) Instantiate(heart, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z), 
				Quaternion.Euler(0,180,0));
				Destroy (heartperf, 3);
		}
		
	}
	
	/// <summary>
	/// Turns on the paddle's laser mode whenever gameController.laser_calc returns 0. It runs on
	/// every paddle collision.
	/// </summary>
	public void laser_check()
	{
		if(gameController.laser_calc() == 0)
		{ 
			paddleScript.enableLaserMode();
		}
		
	}
	
	public void largeball_check()
	{
		
		// The flag is raised before the coroutine starts, so later rolls are refused until
		// LargeBall clears it ten seconds later.
		if(largeball_active != true && (gameController.largeball_calc() == 0))
			{ 
					largeball_active=true;
					StartCoroutine(LargeBall());
				
			}
		
	}
	
	/// <summary>
	/// Asks gameController for an extra ball whenever multiball_calc returns 0. It is reached from
	/// about half of all brick trigger hits.
	/// </summary>
	public void multiball_check()
	{
		
		if(gameController.multiball_calc() == 0)
			{ 
					gameController.addMultiBall();
				
			}
		
	}

	/// <summary>
	/// Worth 5 points. The coin spawns at the brick's position with the prefab's own rotation, gets
	/// a random impulse (x from -2 to 2, y from -2 to 5, z from -4 to 2) and is destroyed after 1.5
	/// to 2 seconds.
	/// </summary>
	private void dropCoin(Collider col)
	{
		gameController.AddPoint (5);
		GameObject coin = (GameObject) Instantiate(Coin, new Vector3(col.transform.position.x,col.transform.position.y,col.transform.position.z), Coin.transform.rotation);
		coin.GetComponent<Rigidbody>().AddForce(Random.Range(-2f,2f), Random.Range(-2f,5f), Random.Range(-4f,2f), ForceMode.Impulse);
		Destroy (coin, Random.Range(1.5f, 2));
	}
	
	/// <summary>
	/// Brick triggers do not stop the ball. They only play a randomized sound on the brick, may
	/// drop a coin, and roll for a power-up.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Brick")
		{
			// Integer Random.Range excludes its upper bound, so number covers every clip index.
			// brickDeath must hold at least one clip, or the lookup throws.
			int number = Random.Range(0,brickDeath.Length);
			
			col.GetComponent<AudioSource>().pitch = Random.Range(0.8f, 1.2f);
			col.GetComponent<AudioSource>().volume = Random.Range(0.3f, 0.4f);
			col.GetComponent<AudioSource>().PlayOneShot(brickDeath[number]);
			
			// Index 0 doubles as the coin roll, so the coin chance is one over the clip count, for
			// example 25% with four clips.
			if (number == 0)
			{
				dropCoin(col);
				// Only the coin moves the score, so only it can land on the life interval.
				oneup_check ();
			}

            int powerupCheck;

            // The integer range 1 to 3 yields only 1 or 2, giving even odds between the multiball
            // and large-ball checks on every brick trigger.
            powerupCheck = Random.Range(1, 3);

            switch (powerupCheck)
            {
                case 1:
                    multiball_check();
                    break;
                default:
                    largeball_check();
                    break;
            }
		}
	}
    
	/// <summary>
	/// Chooses by tag. A death-field hit tears the ball down, a paddle hit rolls for the laser, a
	/// brick collision adds no extra effect, and anything else throws sparks.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag("DeathField")){
			minAngleCount = 0;
			gameController.removeBall();
			// The lives count is read after removeBall. While it is above zero the ball is
			// destroyed two seconds later, which also ends the shake and confetti coroutines if
			// they are still running.
			if (gameController.getLives() > 0) { Destroy(gameObject,2); }
			GetComponent<Collider>().enabled = false;
			GetComponent<Renderer>().enabled = false;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			StartCoroutine(shakeCamera ());
			StartCoroutine(Confetti ());
			// With no lives left the method returns here, so neither the bounce sound nor the
			// bounce check runs, and the ball stays until DeathAnim ends. Otherwise a death-field
			// hit falls through to both.
			if  (gameController.getLives() <= 0)
			{
				death_hit = true;
				StartCoroutine(DeathAnim ());
				return;
			}
		} 
		else if(col.gameObject.CompareTag ("Paddle")){
			laser_check ();
		}
		else if(col.gameObject.CompareTag ("Brick")){
		}
		else{
			StartCoroutine(Sparks ());
		}
		
		GetComponent<AudioSource>().PlayOneShot(bounce);
		
		//Calculate the Bounce Here to see if it has a bad bounce
		calculateBounce(col);
		
	}
	
	//Void to check for bad Bounces
	void calculateBounce(Collision col)
	{
		// Measures the hit from the body's current velocity and the first contact's normal, so the
		// collision must report at least one contact.
		Vector3 ballVelocity = GetComponent<Rigidbody>().velocity;
		Vector3 colNormal = new Vector3(col.contacts[0].normal.x,col.contacts[0].normal.y,col.contacts[0].normal.z);
		
		//Compare the angle of the ball, to try to ensure most efficent bounce
		float Angle = Vector3.Angle(ballVelocity, -colNormal);
		// 180 minus Angle(v, -n) equals Angle(v, n), which stays between 0 and 180. A ball moving
		// straight along the normal gives 0, and one skimming along the surface gives about 90.
		Angle = 180 - Angle;
		
		// With the default of 170, almost every hit counts as bad. A hit strictly between 42 and
		// 47 degrees adds a second count, so one 45-degree bounce raises the count by 2. A hit
		// exactly at minAngle neither counts nor resets.
		if(Angle < minAngle){
			minAngleCount +=1;
		}
		if(Angle < 47 && Angle > 42){
			minAngleCount +=1;
		}
		
		if(Angle > minAngle){
			minAngleCount = 0;
		}
		
		// The count reaches 10 after, for example, five bounces near 45 degrees or ten at 30. The
		// ball is then stopped and pushed down with a force of 200 to break the pattern.
		if(minAngleCount >= 10){
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().AddForce(0,-200,0); //Always send the ball down
			minAngleCount = 0;
			minAngleCorrect +=1;
		}
	}

	/// <summary>
	/// Starts the gem reward coroutine. Each step plays a sound, shows a gem and adds points,
	/// running a life check after every 50 points.
	/// </summary>
	public void gem_award(int numgems)
	{		
			StartCoroutine (gem_award_co(numgems));
		
	}
	
	/// <summary>
	/// Only numgems == 5 is special-cased. One pass spawns the big gem and adds fifteen 50-point
	/// steps (750 points), then sets t to 4 so the t++ ends the loop. Any other count runs that
	/// many passes, 0.25 seconds apart, each worth three 50-point steps. For example, 3 gems give
	/// 450 points, and 0 or less gives nothing.
	/// </summary>
	IEnumerator gem_award_co(int numgems)
	{
		 float t=0;
		 while(t < numgems)
		 {
			 GameObject controller = GameObject.Find ("GameController");
			 GameController gameController = controller.GetComponent <GameController>();
			 GameObject gemperf;
			if (numgems == 5)
			{
				GetComponent<AudioSource>().PlayOneShot(gemup);
				gemperf = (GameObject) Instantiate(biggem, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z), Quaternion.Euler(0,0,0));
				// Running oneup_check after each 50-point step lets any intermediate score land on
				// the life interval, not just the final total.
				gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check();gameController.AddPoint(50); oneup_check();gameController.AddPoint(50); oneup_check();gameController.AddPoint(50); oneup_check();
				gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check();
				gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check();
				t=4;
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(gemup);
				gemperf = (GameObject) Instantiate(gem, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z), Quaternion.Euler(0,0,0));
				gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check(); gameController.AddPoint(50); oneup_check();
			}
			
			Destroy(gemperf, 5.2f);
			
			yield return new WaitForSeconds(0.25f);
	
			t++;	
		}
	}
	
	/// <summary>
	/// Sets every light found to zero intensity, hides and stops the ball, then runs three bursts
	/// of five particle blocks per frame with pauses between them. It then waits about six seconds
	/// and destroys the ball. With num_particles at 10, the bursts last 80, 50 and 50 frames and
	/// spawn 400, 250 and 250 blocks.
	/// </summary>
	public IEnumerator DeathAnim()
	{
		GetComponent<AudioSource>().PlayOneShot(zap);
		GetComponent<AudioSource>().PlayOneShot(deadpower);

		lights = (Light[]) GameObject.FindObjectsOfType(typeof(Light));
			foreach (Light l in lights)
			{
				l.intensity = 0f;	
			}
		
		GetComponent<Collider>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
		float t=0;
		while(t< num_particles*8)
		{
			// Blocks spawn at the ball's x and z but at the camera's height minus
			// particleDistance, and they fall with a random y impulse from -18 to -4.
			GameObject Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			yield return null;
			t++;	
		}
		// This pause and the 20-frame one count frames, so their length in seconds depends on
		// frame rate.
		t=0;
		while(t < 25){
			yield return null;
			t++;
		}
		
		t=0;
		while(t< num_particles*5)
		{
			GameObject Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			yield return null;
			t++;	
		}
		
		t=0;
		while(t < 20){
			yield return null;
			t++;
		}
		
		t=0;
		while(t< num_particles*5)
		{
			GameObject Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-18f,-4f), Random.Range(0f,10f), ForceMode.Impulse);
			yield return null;
			t++;	
		}
		
		// Sums Time.deltaTime, so this last pause lasts about six seconds whatever the frame rate,
		// after which the ball object is removed.
		t=0;
		while(t < 6){
			yield return null;
			t+= Time.deltaTime;
		}
		
		
		Destroy (gameObject); 
		
	}
	
	
	
	/// <summary>
	/// Jitters the objects tagged Room, BrickParent, Boundaries and ScoreBoard together on x and z.
	/// Each tag must exist in the scene, or reading its position throws.
	/// </summary>
	IEnumerator Shake() {
		
		float elapsed = 0.0f;
		
		GameObject Room = GameObject.FindGameObjectWithTag("Room");
		GameObject BrickParent = GameObject.FindGameObjectWithTag("BrickParent");
		GameObject Boundaries = GameObject.FindGameObjectWithTag("Boundaries");
		GameObject ScoreBoard = GameObject.FindGameObjectWithTag("ScoreBoard");
		
		Vector3 originalRoomPos = Room.transform.position;
		Vector3 originalBrickParentPos = BrickParent.transform.position;
		Vector3 originalBoundariesPos = Boundaries.transform.position;
		Vector3 originalScoreBoardPos = ScoreBoard.transform.position;
		
		while (elapsed < duration){
			
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;
			// damper stays at 1 for the first 75% of duration and then falls linearly to 0. At
			// 87.5%, 4 × 0.875 - 3 = 0.5, so damper is 0.5. Random.value lies between 0 and 1, so
			// the offsets only push toward +x and +z.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			float x = Random.value;
			float z = Random.value;
			
			x *= magnitude * damper;
			z *= magnitude * damper;
			
			Room.transform.position = new Vector3(originalRoomPos.x + x, originalRoomPos.y, originalRoomPos.z + z);
			BrickParent.transform.position = new Vector3(originalBrickParentPos.x + x, originalBrickParentPos.y, originalBrickParentPos.z + z);
			Boundaries.transform.position = new Vector3(originalBoundariesPos.x + x, originalBoundariesPos.y, originalBoundariesPos.z + z);
			ScoreBoard.transform.position = new Vector3(originalScoreBoardPos.x + x, originalScoreBoardPos.y, originalScoreBoardPos.z + z);
			
			yield return null;
		}
		
		// The end sets x and z to 0 rather than to the saved values, so the objects return to
		// their start only if they began at 0 on those axes.
		Room.transform.position = new Vector3(0, originalRoomPos.y, 0);
		BrickParent.transform.position = new Vector3(0, originalBrickParentPos.y, 0);
		Boundaries.transform.position = new Vector3(0, originalBoundariesPos.y,0);
		ScoreBoard.transform.position = new Vector3(0, originalScoreBoardPos.y, 0);
	}
	
	
	/// <summary>
	/// Applies the same damped jitter to the object tagged MainCamera, but the end restores its
	/// saved position exactly.
	/// </summary>
	IEnumerator shakeCamera () 
	{
		float elapsed = 0.0f;
		
		GameObject Camera = GameObject.FindGameObjectWithTag("MainCamera");
		
		
		Vector3 originalCamPos = Camera.gameObject.transform.position;
		
		
		while (elapsed < duration){
			
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			float x = Random.value;
			float z = Random.value;
			
			x *= magnitude * damper;
			z *= magnitude * damper;
			
			Camera.gameObject.transform.position = new Vector3(originalCamPos.x + x, originalCamPos.y, originalCamPos.z + z);
		
			yield return null;
		}
		
		Camera.gameObject.transform.position = originalCamPos;
	}
	
	/// <summary>
	/// For num_particles frames, spawns ten blocks per frame below the camera, with a softer
	/// impulse than DeathAnim uses.
	/// </summary>
	IEnumerator Confetti ()
	{
		float t=0;
		while(t< num_particles)
		{
			GameObject Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			Perf = (GameObject) Instantiate(particleBlock, new Vector3(gameObject.transform.position.x,Camera.main.transform.position.y - particleDistance,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			yield return null;
			t++;
		}
		


	}
	
	/// <summary>
	/// For num_particles frames, spawns one spark per frame at the ball's current position with a
	/// small random impulse.
	/// </summary>
	IEnumerator Sparks ()
	{
		float t=0;
		while(t< num_particles)
		{
			GameObject Perf = (GameObject) Instantiate(particleSpark, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z), Quaternion.identity);
			Perf.GetComponent<Rigidbody>().AddForce(Random.Range(-3f,3f), Random.Range(-8f,-4f), Random.Range(0f,5f), ForceMode.Impulse);
			
			yield return null;
			t++;
		}
		
		
	}
}
