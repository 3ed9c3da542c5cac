/*
 * Flies a Rigidbody ship from player input. Update reads buttons to change AmbientSpeed and its
 * lower bound revClamp, toggles the child renderers, moves between levels, and sets the
 * AudioSource pitch and volume from the current speed. Each physics step, FixedUpdate rotates the
 * ship from the Roll, Vertical and Horizontal axes. It then clamps AmbientSpeed and overwrites the
 * velocity along the ship's forward axis, or along its down or up axis while LT or RT is held.
 * Readouts are written to TextMesh objects found by the names "sensor_rotation", "speed" and
 * "sensor_velocity", so those objects must exist in the scene.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class FlightControls : MonoBehaviour {

	public float AmbientSpeed;
	public float RotationSpeed = 0.01f;
	public float audioClipSpeed = 10f;

	public float speedClamp = 2000f;
	/// <summary>
	/// Lower bound for AmbientSpeed. It starts at 0, so the ship cannot reverse until Fire3 sets it
	/// to -speedClamp, and Fire2 puts it back to 0.
	/// </summary>
	float revClamp;

	private int toggle_ship_render = 1;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {


		if(Input.GetButton("Fire1")) {
			AmbientSpeed += 20.0f;
		}

		if(Input.GetButton("Fire2")) {
			AmbientSpeed -= 40.0f;
			revClamp = 0.0f;
		}

		if(Input.GetButton("Fire3")) {
			AmbientSpeed -= 20.0f;
			revClamp = -speedClamp;
		}

		if(Input.GetButton("Jump")) {
			AmbientSpeed = 0;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}

		if( Input.GetButtonDown( "Select" ) ) {
			Renderer[] children = GetComponentsInChildren<Renderer>();
			
			if(toggle_ship_render == 1){
				foreach( Renderer c in children ){
					c.enabled = false;
				}
				toggle_ship_render = 0;
			}else if(toggle_ship_render == 0){
				foreach( Renderer c in children ){
					c.enabled = true;
				}
				toggle_ship_render = 1;
			}

		}

		if( Input.GetButtonDown( "Start" ) ) {
			// On the last level in the build the ship is destroyed and level 0 is loaded.
			// Otherwise the ship is kept alive across the load.
			if( Application.loadedLevel + 1 == Application.levelCount ) {
				Destroy( gameObject );
				Application.LoadLevel( 0 );
			} else {
				DontDestroyOnLoad( gameObject );
				Application.LoadLevel( Application.loadedLevel + 1 );
			}
		}

		// At a speed of 50 with audioClipSpeed 10, the ratio is 5, so the pitch becomes 5.8 and
		// the volume 1 - 4.8/30 = 0.84.
		float audioPitch = GetComponent<Rigidbody>().velocity.magnitude/audioClipSpeed;
		GetComponent<AudioSource>().pitch = Mathf.Clamp( audioPitch, 0.1f, 100 ) + 0.8f;
		GetComponent<AudioSource>().volume = 1.0f - (GetComponent<AudioSource>().pitch - 1) / 30.0f;
	}

	void FixedUpdate() {
		UpdateFunction();
	}

	void UpdateFunction() {

		//Apply stuff to ship


		Quaternion rot = Quaternion.identity;
		
		float roll = 0;
		float pitch = 0;
		float yaw = 0;
		float barrelroll = 0;

		// Roll turns twice as fast as pitch and yaw turns 1.5 times as fast, all scaled by the
		// fixed step.
		roll = Input.GetAxis( "Roll" ) * ( Time.fixedDeltaTime * RotationSpeed * 2f );
		pitch = Input.GetAxis( "Vertical" ) * ( Time.fixedDeltaTime * RotationSpeed );
		yaw = Input.GetAxis( "Horizontal" ) * ( Time.fixedDeltaTime * ( RotationSpeed * 1.5f) );

		GameObject rot_sensor = GameObject.Find("sensor_rotation");
		rot_sensor.GetComponent<TextMesh>().text = "P: " + pitch.ToString("F3") + "\nY: " + yaw.ToString("F3") + "\nR: " + roll.ToString("F3");

		rot.eulerAngles = new Vector3( -pitch, yaw, -roll );

		// Multiplying on the right applies the turn about the ship's own local axes.
		GetComponent<Rigidbody>().rotation *= rot;

		Vector3 direction = Vector3.forward;
		direction = GetComponent<Rigidbody>().rotation * direction;



		Debug.Log("Speed: " + AmbientSpeed);
		// The clamp only runs here, so AmbientSpeed can exceed its bounds between physics steps.
		AmbientSpeed = Mathf.Clamp(AmbientSpeed, revClamp, speedClamp);

		// Velocity is replaced rather than added to. For example, 2000 × 0.02 gives 40 units per
		// second.
		GetComponent<Rigidbody>().velocity = direction * (Time.fixedDeltaTime * AmbientSpeed);

		GameObject speedo = GameObject.Find("speed");
		// The square root of the square shows the absolute value, so reverse speed reads as
		// positive.
		speedo.GetComponent<TextMesh>().text = Mathf.Sqrt(Mathf.Pow(AmbientSpeed, 2)) + " KM/h";

		GameObject vel_sensor = GameObject.Find("sensor_velocity");
		vel_sensor.GetComponent<TextMesh>().text = "V: " + GetComponent<Rigidbody>().velocity.magnitude + "\n" + Input.gyro.attitude + "\n" + Input.gyro.attitude * new Quaternion(0,0,1,0);
		

		// If both LT and RT are held, RT wins because it is assigned last.
		if(Input.GetButton("LT")) {
			Debug.Log("LT");
			Vector3 ydrt = Vector3.down;
			ydrt = GetComponent<Rigidbody>().rotation * ydrt;
			GetComponent<Rigidbody>().velocity = ydrt * (Time.fixedDeltaTime * AmbientSpeed);
		}
		if(Input.GetButton("RT")) {
			Debug.Log("RT");
			Vector3 up = Vector3.up;
			up = GetComponent<Rigidbody>().rotation * up;
			GetComponent<Rigidbody>().velocity = up * (Time.fixedDeltaTime * AmbientSpeed);
		}

	}

	void Remove_Render() {
	}
}
