/*
 * Ball pickup kept as the "hasBall" flag in PlayerPrefs, so it lasts across scene loads; the mesh
 * stays hidden while the flag is 1.
 */
using UnityEngine;

public class getBall : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				if (PlayerPrefs.GetInt ("hasBall") == 1) {
						gameObject.GetComponent<MeshRenderer> ().enabled = false;		
				} else {
						gameObject.GetComponent<MeshRenderer> ().enabled = true;
				
				}
		}

		void OnTriggerEnter(Collider other) {
				// Only the ball can collect it, and only while the key has never been set.
				if (other.gameObject.name == "ball" && !PlayerPrefs.HasKey ("hasBall")) {
						PlayerPrefs.SetInt ("hasBall",1);
						GetComponent<AudioSource>().Play ();
				}
		}

}
