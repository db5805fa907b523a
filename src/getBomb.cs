/*
 * Bomb pickup: the first ball contact stores hasBomb = 1 in PlayerPrefs, which hides the mesh,
 * plays the pickup sound and shows a bottom-centred hint for a while.
 */
using UnityEngine;

public class getBomb : MonoBehaviour {

		bool justPickedUp = false;
		float totalDisplayTime = 20;
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				if (PlayerPrefs.GetInt ("hasBomb") == 1) {
						gameObject.GetComponent<MeshRenderer> ().enabled = false;		
				} else {
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
				
				}
		}

		void OnTriggerEnter(Collider other) {
				if (other.gameObject.name == "ball" && !PlayerPrefs.HasKey("hasBomb")) {
						// justPickedUp lives only in this instance and is not saved, so the hint
						// appears only in the scene where the pickup happened.
						justPickedUp = true;
						PlayerPrefs.SetInt ("hasBomb", 1);

						GetComponent<AudioSource>().Play ();
				}
		}

	void OnGUI() {
				if (justPickedUp) {
						// OnGUI can run several times per frame, once per GUI event, and each run
						// subtracts deltaTime, so the 20 counts down faster than real seconds.
						totalDisplayTime -= Time.deltaTime;
						if (totalDisplayTime > 0) {
						GUIStyle helloStyle = new GUIStyle();
						helloStyle.alignment = TextAnchor.LowerCenter;
						helloStyle.normal.textColor = Color.yellow;
						helloStyle.fontSize = 50;

						GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Ⓑ to bomb (right mouse button)", helloStyle);

					}
				}
		}
}
