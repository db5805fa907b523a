/*
 * Drives a camera that faces lookAt, or the main camera when there is none, and orbits lookAt on
 * its own until the player steers with the mouse or right stick. The A button or a left click
 * starts a glide toward nextCam. When the glide ends, it enables nextCam's Camera, disables its
 * own and sets ball.playing to true.
 */
using UnityEngine;

public class pointAtAndRotate : MonoBehaviour {

		public GameObject lookAt;
		public bool rotate = true;
		public float rotFactor = 20;

		float factor = startFactor;

		bool goingToNewCam = false;

		float tFactor = 1; //move camera quickly towards next position

		float tFactor2 = 0.1f; // turn player back on quicker

		static float startFactor = 100;

		public camera nextCam;

		float timeScalar = 1;
		float timeScalar2 = 1;

		bool playerOverrode = false;

		// Use this for initialization
		void Start () {
				if (lookAt != null) {
						gameObject.transform.LookAt (lookAt.transform);
						return;
				}

				// Without lookAt it faces the main camera with world down as its up vector, and
				// Update repeats this every frame.
				transform.LookAt(Camera.main.transform.position,-Vector3.up);

		}

	void Update () {
				                      
			if (lookAt == null) {
					transform.LookAt(Camera.main.transform.position,-Vector3.up);
			}

			if (goingToNewCam && timeScalar2 <= 0) {
					//set cam to new cam
					nextCam.GetComponent<Camera>().enabled = true;
					gameObject.GetComponent<Camera>().enabled = false;
					ball.playing = true;
					goingToNewCam = false;

				return;
			} else if (goingToNewCam) {
					// Each frame moves the position and rotation a fraction mag of the remaining
					// way to nextCam. At 60 fps the first frame gives timeScalar ≈ 0.983 and mag ≈
					// 0.017, and mag grows as timeScalar falls toward 0.
					timeScalar -= Time.deltaTime * tFactor;
					timeScalar = Mathf.Max (timeScalar, 0);
					timeScalar2 -= Time.deltaTime * tFactor2;
					timeScalar2 = Mathf.Max (timeScalar, 0);
					float mag = 1 - timeScalar;
					gameObject.transform.position = new Vector3(gameObject.transform.position.x + mag * (nextCam.transform.position.x - gameObject.transform.position.x), gameObject.transform.position.y + mag * (nextCam.transform.position.y - gameObject.transform.position.y), gameObject.transform.position.z + mag * (nextCam.transform.position.z - gameObject.transform.position.z));
					gameObject.transform.rotation = new Quaternion(gameObject.transform.rotation.x + mag * (nextCam.transform.rotation.x - gameObject.transform.rotation.x), gameObject.transform.rotation.y + mag * (nextCam.transform.rotation.y - gameObject.transform.rotation.y), gameObject.transform.rotation.z + mag * (nextCam.transform.rotation.z - gameObject.transform.rotation.z), gameObject.transform.rotation.w + mag * (nextCam.transform.rotation.w - gameObject.transform.rotation.w));
					return;
			}
			// With rotation off it only keeps aiming at lookAt and returns before the input
			// checks, so the A button or a click cannot start the switch in this mode.
			if (!rotate && lookAt != null) {
					gameObject.transform.LookAt(lookAt.transform);
				return;
			}
				float mouseX = Input.GetAxis("Mouse X") / 150;
				float mouseY = -Input.GetAxis("Mouse Y") / 150;
				
				float rightInputX = Input.GetAxis("Right stick X axis");
				float rightInputY = Input.GetAxis("Right stick Y axis");

		// The mouse delta, divided by 150 first, replaces the stick value on each axis where it
		// moves more.
		if (Mathf.Abs(mouseX) > Mathf.Abs(rightInputX)) {
				rightInputX = mouseX;
		}

		if (Mathf.Abs (mouseY) > Mathf.Abs (rightInputY)) {
			rightInputY = mouseY;
		}


				// The 0.5 dead zone means small mouse moves never rotate; with no lookAt there is
				// nothing to turn around.
				if (rightInputX > 0.5f && lookAt != null) {
						    // A manual orbit turns 40 degrees per second for each unit of input.
						    gameObject.transform.RotateAround (lookAt.transform.position, Vector3.up, rightInputX * 40 * Time.deltaTime );
						    playerOverrode = true;
				} else if (rightInputX < -0.5f && lookAt != null) {
						    gameObject.transform.RotateAround (lookAt.transform.position, Vector3.up, rightInputX * 40 * Time.deltaTime );
						    playerOverrode = true;
				} else if (!playerOverrode && lookAt != null) {
						// The automatic orbit turns at rotFactor degrees per second, 20 by
						// default, only until the first manual turn, because nothing here clears
						// playerOverrode.
						gameObject.transform.RotateAround (lookAt.transform.position, Vector3.up, rotFactor * Time.deltaTime);

				}



				//now go to main camera if a button pressed (for testing)
				bool goToNextCam = Input.GetButton ("A") || Input.GetMouseButtonDown(0);
				if (goToNextCam) {
						goingToNewCam = true;
				}
				
	}
}
