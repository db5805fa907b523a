/*
 * Cube-mode pickup: the first ball contact stores hasCube = 1 in PlayerPrefs, which hides the
 * mesh, plays the sound and shows a bottom-centred hint.
 */
using UnityEngine;

public class pickupCubeMode : MonoBehaviour {
		bool justPickedUp = false;
		float totalDisplayTime = 20;
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				if (PlayerPrefs.GetInt ("hasCube") == 1) {
						gameObject.GetComponent<MeshRenderer> ().enabled = false;		
				} else {
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
				
				}
		}

	void OnTriggerEnter(Collider other) {
				if (other.gameObject.name == "ball" && !PlayerPrefs.HasKey("hasCube")) {
						// The flag is per instance and never saved, so the hint shows only in the
						// scene where the pickup happened.
						justPickedUp = true;
						PlayerPrefs.SetInt ("hasCube", 1);

						GetComponent<AudioSource>().Play ();
				}
		}

	void OnGUI() {
		if (justPickedUp) {
				// OnGUI may run several times a frame, and each run subtracts deltaTime, so the 20
				// runs out faster than 20 seconds.
				totalDisplayTime -= Time.deltaTime;
				if (totalDisplayTime > 0) {
				GUIStyle helloStyle = new GUIStyle();
				helloStyle.alignment = TextAnchor.LowerCenter;
				helloStyle.normal.textColor = Color.yellow;
				helloStyle.fontSize = 50;

				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Ⓨ to cube (left mouse button)", helloStyle);
				}
		}
		}
}
