/*
 * Camera rig that follows the ball. LateUpdate copies the ball's position each frame. While
 * ball.playing or ball.justCamera is set, Update turns pitch and yaw from the mouse or right stick
 * at a speed stored in PlayerPrefs as "camSpeed".
 */
using UnityEngine;

public class speeder : MonoBehaviour {

		Vector3 rot;
		GameObject hole;
		GameObject ballObject;

		float factor;
		float defaultFactor = 125;
		float changeFactor = 100;
		float minFactor = 20;
		float maxFactor = 850;

		float prevTime;



		// Use this for initialization
		void Start () {
				hole = GameObject.Find ("hole");
				ballObject = GameObject.Find ("ball");
				rot = this.transform.eulerAngles;
				// Keeps the starting rotation in rot and levels the rig; a missing camSpeed is
				// saved as the default 125.
				this.transform.eulerAngles = new Vector3 (0, 0, 0);
				if (PlayerPrefs.HasKey ("camSpeed")) {
						factor = PlayerPrefs.GetFloat ("camSpeed");
				} else {
						factor = defaultFactor;
						PlayerPrefs.SetFloat ("camSpeed", defaultFactor);
				}
		}

		void OnGUI () {
		}
	
		// Update is called once per frame
		void Update () {
				Screen.lockCursor = true;
		
				if ((ball.playing || ball.justCamera)) {
						// Re-reads camSpeed every frame, so a value saved elsewhere takes effect
						// at once.
						if (PlayerPrefs.HasKey ("camSpeed")) {
								factor = PlayerPrefs.GetFloat ("camSpeed");
						}
						float delta = Input.GetAxis ("Mouse Wheel");
						if (delta != 0) {
								// Scrolling changes the speed by 500 per second, then clamps it to
								// 20–850 and saves it.
								if (delta > 0) {
										factor += 500 * Time.deltaTime;
								} else {
										factor -= 500 * Time.deltaTime;
								}
								factor = Mathf.Max (minFactor, factor);
								factor = Mathf.Min (maxFactor, factor);
								PlayerPrefs.SetFloat("camSpeed",factor);
						}

						float mouseX = Input.GetAxis ("Mouse X") / 100;
						float mouseY = -Input.GetAxis ("Mouse Y") / 100;

						float rightInputX = Input.GetAxis ("Right stick X axis");
						float rightInputY = Input.GetAxis ("Right stick Y axis");
						
						if (Mathf.Abs (mouseX) > Mathf.Abs (rightInputX)) {
								rightInputX = mouseX;
						}
						
						if (Mathf.Abs (mouseY) > Mathf.Abs (rightInputY)) {
								rightInputY = mouseY;
						}

						//if player disables invert do that too!
						if (PlayerPrefs.HasKey ("invert")) {
								rightInputY = -rightInputY;
						}
			
						rot = this.transform.eulerAngles;
						float newX = rot.x + rightInputY * factor * Time.deltaTime;
						// Euler x runs from 0 to 360, so rejecting any pitch within 120 of 180
						// keeps it between -60 and 60 degrees; for example, 58 pushed to 62 gives
						// |62 - 180| = 118, so it stays at 58.
						if (Mathf.Abs(newX - 180 ) < 120) {
								newX = rot.x;
						}
						this.transform.eulerAngles = new Vector3 (newX, rot.y + rightInputX * factor * Time.deltaTime, rot.z);

				} 
		}

		/// <summary>
		/// LateUpdate runs after every Update, so the rig uses the ball's position from this frame.
		/// </summary>
		void LateUpdate() {
				this.transform.position = ballObject.transform.position;
		}
}
