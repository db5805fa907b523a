/*
 * Drives the player ball. Start snapshots the local position, rotation and scale of every
 * GameObject in the scene into a static ledger, and resetLevel later writes those values back and
 * zeroes velocities. Each frame Update reads gamepad, mouse and keyboard input and pushes the
 * Rigidbody along directions taken from the fSpeeder transform. It also handles bombs, the
 * ball/cube switch, cheat keys and a mutate mode that spits objects and pulses the ball's scale.
 * The static playing flag is written by the camera script, and movement and abilities are skipped
 * while it is false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ball : MonoBehaviour {
	/// <summary>
	/// Added to moveSpeed while the box collider is enabled, so cube mode pushes with 475 instead
	/// of 450.
	/// </summary>
	private float boxMoveBonus = 25f;
	private float moveSpeed = 450f;
	private float brakeFloat = 10000f;

	private float jetpackUp = 7f;

	private float sizeChangeingScale = 0.4f;
	private float maxScale = 2f;
	private float minScale = 0.5f;

	/// <summary>
	/// Sign of the mutate scale step: +1 grows the ball and -1 shrinks it. BallMode and cubeMode
	/// also flip it on every call, so switching shape reverses the direction of the size pulse.
	/// </summary>
	private int cubeAlternator = 1;
	private float ballSizeChangeFactor = 0.1f;

	/// <summary>
	/// Seconds between spit objects in mutate mode; timeToSpit counts down from it and is refilled
	/// when it reaches zero.
	/// </summary>
	private static float totalTimePerSpit = 0.5f;
	private float timeToSpit = totalTimePerSpit;
	public GameObject capBomb;
	public GameObject box;
	public Material purple;

	public Camera mainCam;

	public AudioSource impact;
	public AudioSource bigImpact;

	public GameObject moveParticlesUp;
	public GameObject moveParticlesDown;
	public GameObject moveParticlesLeft;
	public GameObject moveParticlesRight;

	public GameObject spitBall;

	private Material originalMat;
	private int sCount;
	private Rigidbody ballbody;
	private GameObject speeder;
	public GameObject fSpeeder;

	private bool recording;

	/// <summary>
	/// Maps each GameObject found in Start to a separate root GameObject whose transform stores
	/// that object's starting local values. It is static and cleared in each Start, so it holds the
	/// snapshot from the latest call.
	/// </summary>
	static Dictionary<GameObject, Transform> ledger = new Dictionary<GameObject, Transform>();
	/// <summary>
	/// Objects that had no parent at Start; resetLevel uses it to find ones that have since been
	/// attached to something.
	/// </summary>
	static List<GameObject> ledgerParentless = new List<GameObject>();
	public static bool trigger1 = false;

	public static bool playing = false;
	public static bool justCamera = false;
	public static bool purpleMode = false;
	private static bool CHEATS;
	private static bool startsWithGravity;
	private static GameObject me;

	private bool mutate;

	/// <summary>
	/// Resets the level.
	/// </summary>
	public static void resetLevel () {
		// Hub scenes are handed to the scene loader, and execution still continues to the playing
		// check below.
		if (Application.loadedLevelName.Contains("hub"))
			Application.LoadLevel(Application.loadedLevelName);
		if (playing == false)
			return;
		// Collects root-at-Start objects that now have a parent; their stored local values were
		// measured with no parent, so they are left where they are.
		List<GameObject> activeParenteds = new List<GameObject>();
		foreach (GameObject parentless in ledgerParentless)
			if (parentless.transform.parent != null)
				activeParenteds.Add(parentless);
		foreach (KeyValuePair<GameObject, Transform> kvp in ledger) {
			if (activeParenteds.Contains(kvp.Key))
				continue;
			// Zeroes linear and angular velocity so restored objects start from rest instead of
			// carrying momentum from before the reset.
			Rigidbody rb = kvp.Key.GetComponent<Rigidbody>();
			if (rb) {
				rb.velocity = new Vector3(0, 0, 0);
				rb.angularVelocity = new Vector3(0, 0, 0);
			}
			// The snapshot transform is a root object, so its local values equal the ones captured
			// from the object in Start and are copied back as local values.
			kvp.Key.transform.localPosition = new Vector3(kvp.Value.localPosition.x, kvp.Value.localPosition.y, kvp.Value.localPosition.z);
			kvp.Key.transform.localRotation = new Quaternion(kvp.Value.localRotation.x, kvp.Value.localRotation.y, kvp.Value.localRotation.z, kvp.Value.localRotation.w);
			kvp.Key.transform.localScale = new Vector3(kvp.Value.localScale.x, kvp.Value.localScale.y, kvp.Value.localScale.z);
		}
		// Undoes gravity flips made during play, such as those from changeGravity triggers.
		me.GetComponent<Rigidbody>().useGravity = startsWithGravity;
	}


	void turnOffDusts() {
		moveParticlesUp.GetComponent<ParticleSystem>().enableEmission = false;
		moveParticlesLeft.GetComponent<ParticleSystem>().enableEmission = false;
		moveParticlesRight.GetComponent<ParticleSystem>().enableEmission = false;
		moveParticlesDown.GetComponent<ParticleSystem>().enableEmission = false;
	}

	// Use this for initialization
	void Start () {
		CHEATS = PlayerPrefs.GetInt("cheats") == 1;
		turnOffDusts();
		string loadedLevel = Application.loadedLevelName;
		// Counts entries per scene under the scene name plus "_enters"; the camera script's quit
		// log line reads this counter.
		PlayerPrefs.SetInt(loadedLevel + "_enters", PlayerPrefs.GetInt(loadedLevel + "_enters") + 1);
		trigger1 = false;
		justCamera = false;
		ballbody = gameObject.GetComponent<Rigidbody>();
		speeder= GameObject.Find ("speeder");
		// Returning to a hub puts the ball one unit along z from the saved map position.
		// camera.startOutOfLevel deletes mapX, so a plain hub entry skips this.
		if (Application.loadedLevelName.Contains("hub") && PlayerPrefs.HasKey("mapX")) {
			float x = PlayerPrefs.GetFloat("mapX"), y = PlayerPrefs.GetFloat("mapY"), z = PlayerPrefs.GetFloat("mapZ");
			transform.position = new Vector3(x, y, z + 1);
		}
		// Remembers the last visited hub; leaving a normal level loads this scene.
		if (Application.loadedLevelName.Contains("hub")) PlayerPrefs.SetString("hub", Application.loadedLevelName);
		originalMat = gameObject.GetComponent<MeshRenderer>().material;

		// Taken before the snapshot objects are created below, so those snapshots are not
		// themselves recorded.
		GameObject[] objs = UnityEngine.Object.FindObjectsOfType(typeof (GameObject)) as GameObject[];

		ledger.Clear();
		ledgerParentless.Clear();
		me = gameObject;
		startsWithGravity = GetComponent<Rigidbody>().useGravity;
		foreach (GameObject obj in objs) {
			Transform snapshot = new GameObject().transform;
			snapshot.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z);
			snapshot.localRotation = new Quaternion(obj.transform.localRotation.x, obj.transform.localRotation.y, obj.transform.localRotation.z, obj.transform.localRotation.w);
			snapshot.localScale = new Vector3(obj.transform.localScale.x, obj.transform.localScale.y, obj.transform.localScale.z);
			ledger.Add(obj, snapshot);

			if (obj.transform.parent == null)
				ledgerParentless.Add(obj);
		}
	}


	void OnCollisionEnter(Collision other) {
		if (justCamera)
			return;

		float squaredSpeed = GetComponent<Rigidbody> ().velocity.sqrMagnitude;
		if (impact != null && bigImpact != null) {

			// A squared speed of 11 is about 3.3 units per second. Faster hits play bigImpact and
			// slower ones play impact, and neither plays unless both sources are assigned.
			if (squaredSpeed >= 11f) {
				bigImpact.Play ();
			} else {
				impact.Play ();
			}
		}
	}


	void BallMode() {
		box.GetComponent<Renderer> ().enabled = false;
		GetComponent<Renderer> ().enabled = true;
		box.GetComponent<BoxCollider> ().enabled = false;
		GetComponent<SphereCollider> ().enabled = true;
		cubeAlternator *= -1;
	}

	void cubeMode() {
		box.GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().enabled = false;
		box.GetComponent<BoxCollider>().enabled = true;
		GetComponent<SphereCollider>().enabled = false;
		cubeAlternator *= -1;
	}

	// Update is called once per frame
	void Update () {
		// While only the camera is active the ball is forced back to sphere form every frame,
		// flipping cubeAlternator each time.
		if (justCamera) {
			BallMode();
		}
		//Input handling: of Xbox and keyboard!
		bool aButton = Input.GetButtonDown("A") || Input.GetMouseButtonDown(0);
		bool bButton = Input.GetButtonDown("B") || Input.GetMouseButtonDown(1);
		bool xButton = Input.GetButtonDown("X") || Input.GetKeyDown(KeyCode.R);
		bool yButton = Input.GetButtonDown("Y") || Input.GetMouseButtonDown(0);
		float dirX = Input.GetAxis("Left stick X axis");
		// The keyboard keys below overwrite the stick values with full deflection. W gives dirZ
		// -1, which pushes forward because forwardForce negates dirZ.
		float dirZ = Input.GetAxis("Left stick Y axis");

		//keyboard controls
		if (Input.GetKey (KeyCode.W))
			dirZ = -1f;
		else if (Input.GetKey (KeyCode.S))
			dirZ = 1f;
		if (Input.GetKey (KeyCode.A))
			dirX = -1f;
		else if (Input.GetKey (KeyCode.D))
			dirX = 1f;

		// Runs before the playing check, but outside hubs resetLevel does nothing unless playing
		// is true.
		if (xButton) {
			resetLevel(); //reset the level on input of a specific key
		}

		if (Input.GetKeyDown(KeyCode.F9)) {
			if (PlayerPrefs.HasKey("invert")) {
				PlayerPrefs.DeleteKey("invert");
			} else {
				PlayerPrefs.SetInt("invert", 1);
			}
		}

		// All three keys must go down in the same frame; the new cheat state is saved to
		// PlayerPrefs.
		if (Input.GetKeyDown(KeyCode.F12) && Input.GetKeyDown(KeyCode.F11) && Input.GetKeyDown(KeyCode.F10)) {
			if (CHEATS) {
				PlayerPrefs.DeleteKey("cheats");
				CHEATS = false;
			} else {
				PlayerPrefs.SetInt("cheats", 1);
				CHEATS = true;
			}
		}
		if (CHEATS) {
			if (Input.GetKeyDown (KeyCode.F2)) PlayerPrefs.SetInt ("gems", PlayerPrefs.GetInt ("gems") + 1);
			if (Input.GetKeyDown (KeyCode.F1)) PlayerPrefs.SetInt ("gems", PlayerPrefs.GetInt ("gems") - 1);
		}

		// Everything below, including the cheat level keys and the mutate restart, runs only while
		// playing.
		if (playing == false) return;


		//the speeder is the invisible character that the camera always looks at. It rotates so as to move based on where the camera is
		Transform sTransform = fSpeeder.transform;
		// Keeps only the yaw of fSpeeder, so its forward vector stays horizontal and pushes never
		// point up or down.
		sTransform.eulerAngles = new Vector3 (0, sTransform.eulerAngles.y, 0);

		//turn off the particle systems of the moving particles
		turnOffDusts();

		//Movement controls of the speeder: based on the input handling above
		if (dirX != 0 || dirZ != 0) {
			float speed = moveSpeed;
			if (box.GetComponent<BoxCollider>().enabled) {
				speed += boxMoveBonus;
			}

			Vector3 forward = sTransform.forward;
			Vector3 forwardPush = forward;
			// The shares split speed between the axes by their size. Example: dirX 1 and dirZ -1
			// in ball mode give both shares 0.5, so forwardForce and sideForce are each 225,
			// scaled by deltaTime before AddForce.
			float forwardShare = Mathf.Abs(dirZ) / (Mathf.Abs(dirX) + Mathf.Abs(dirZ));
			float forwardForce = -dirZ * speed * forwardShare;

			// Forward rotated 90 degrees about Y gives the sideways direction, so positive dirX
			// pushes to the right of fSpeeder's facing.
			Vector3 sidePush = Quaternion.Euler(0f, 90f, 0f) * forward;
			float sideShare = Mathf.Abs(dirX) / (Mathf.Abs(dirX) + Mathf.Abs(dirZ));
			float sideForce = dirX * speed * sideShare;

			//Apply forces tangentional to the camera (so that it pushes away from the camera, and left and right)
			forwardPush.Scale(new Vector3(forwardForce * Time.deltaTime, forwardForce * Time.deltaTime,forwardForce * Time.deltaTime));
			sidePush.Scale(new Vector3(sideForce * Time.deltaTime, sideForce * Time.deltaTime, sideForce * Time.deltaTime));
			ballbody.AddForce(forwardPush);
			ballbody.AddForce(sidePush);
			// Only the dust emitter matching each input direction is re-enabled, at 150 particles
			// per unit of deflection; all four were switched off above.
			if (dirX < 0) {
				moveParticlesLeft.GetComponent<ParticleSystem>().emissionRate = Mathf.Abs(dirX) * 150;
				moveParticlesLeft.GetComponent<ParticleSystem>().enableEmission = true;
			} else if (dirX > 0) {
				moveParticlesRight.GetComponent<ParticleSystem>().emissionRate = Mathf.Abs(dirX) * 150;
				moveParticlesRight.GetComponent<ParticleSystem>().enableEmission = true;
			}
			if (dirZ < 0) {
				moveParticlesUp.GetComponent<ParticleSystem>().emissionRate = Mathf.Abs(dirZ) * 150;
				moveParticlesUp.GetComponent<ParticleSystem>().enableEmission = true;
			} else if (dirZ > 0) {
				moveParticlesDown.GetComponent<ParticleSystem>().emissionRate = Mathf.Abs(dirZ) * 150;
				moveParticlesDown.GetComponent<ParticleSystem>().enableEmission = true;
			}
		}

		//ball invis issues fixed
		if (PlayerPrefs.HasKey("hasBall") && Application.loadedLevelName == "intro") {
			GetComponent<MeshRenderer>().enabled = true;
		}
		//secondary ability button
		if (PlayerPrefs.GetInt("hasBomb") == 1) {
			if (bButton) {
				// The bomb spawns half a unit below the ball's centre. With mutate on, two more
				// appear above and at the centre, three in total.
				GameObject go = Instantiate(capBomb) as GameObject;
				go.transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);

				if (PlayerPrefs.GetInt("mutate") == 1) {
					GameObject go2 = Instantiate(capBomb) as GameObject;
					go2.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
					GameObject go3 = Instantiate(capBomb) as GameObject;
					go3.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				}
			}
		}

        if (PlayerPrefs.GetInt("hasCube") == 1)
        {
			if (yButton) {
				// The box renderer's visibility decides the current form, so each press switches
				// to the other.
				if (box.GetComponent<MeshRenderer>().enabled)
					BallMode();
				else {
					cubeMode();
				}
			}
		}

		if (CHEATS) {
			if (Input.GetKeyDown(KeyCode.F3)) {
				Application.LoadLevel("Map0");
			}
			if (Input.GetKeyDown (KeyCode.N)) {
				PlayerPrefs.SetInt("mutate", 0);
			}
			if (Input.GetKeyDown (KeyCode.H)) {
				PlayerPrefs.SetInt("mutate", 1);
				PlayerPrefs.SetInt("hasBomb", 1);
				PlayerPrefs.SetInt("hasCube", 1);
			}
		}
		// After a win, M starts a fresh run with mutate, bomb and cube already unlocked, but only
		// while the mutate key is absent.
		if (PlayerPrefs.GetInt("won") == 1 && !PlayerPrefs.HasKey("mutate") && Input.GetKeyDown(KeyCode.M)) {
			// Wipes every saved preference, including gems, scene entry counts and cheats, before
			// the unlocks and won flag are written again.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("mutate", 1);
			PlayerPrefs.SetInt("hasBomb", 1);
			PlayerPrefs.SetInt("hasCube", 1);
			PlayerPrefs.SetInt("won", 1);
			PlayerPrefs.SetString("hub", "hubhub");
			Application.LoadLevel("intro");
		}
		if (PlayerPrefs.GetInt("mutate") == 1) {
			timeToSpit -= Time.deltaTime;
			GameObject go = null;
			if (timeToSpit <= 0f) {
				timeToSpit = totalTimePerSpit;
				go = Instantiate(spitBall) as GameObject;
				go.transform.position = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);

				transform.localScale = new Vector3(transform.localScale.x + cubeAlternator * ballSizeChangeFactor, transform.localScale.y + cubeAlternator * ballSizeChangeFactor, transform.localScale.z + cubeAlternator * ballSizeChangeFactor);
				// Example: growing from 1.9 to 2.0 reaches maxScale and turns the step negative.
				// The ball then shrinks by 0.1 per spit until it reaches or passes zero, when it
				// is set to 0.01 and grows again.
				if (transform.localScale.x >= maxScale)
					cubeAlternator = -1;
				if (transform.localScale.x <= 0f) {
					transform.localScale = new Vector3(.01f, .01f, .01f);
					cubeAlternator = 1;
				}
			}
		}
	}
}
