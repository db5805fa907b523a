/*
 * Carries the music position across scene loads: Start resumes from a time saved in PlayerPrefs,
 * and Update saves the current time every frame.
 */
using UnityEngine;

public class playFromLeftOff : MonoBehaviour {

		public AudioSource music;
		public AudioSource music2;

		// Use this for initialization
		void Start () {
				if (altMode()) {
					music2.time = PlayerPrefs.GetFloat("leftOffAt2");
					music2.Play ();
				} else {
						music.time = PlayerPrefs.GetFloat ("leftOffAt");
						music.Play ();
				}
		}
		
		// Update is called once per frame
		void Update () {
			if (altMode()) {
				PlayerPrefs.SetFloat("leftOffAt2", music2.time);
				} else {
						PlayerPrefs.SetFloat ("leftOffAt", music.time);
				}
		}
		
		bool altMode() {
		// Scene names containing any of these case-sensitive substrings use music2 and leftOffAt2,
		// and all others use music and leftOffAt, so each track keeps its own position; an unset
		// key reads as 0 and starts from the beginning.
		if (Application.loadedLevelName.Contains ("intro") || Application.loadedLevelName.Contains ("phys") || Application.loadedLevelName.Contains ("box") || Application.loadedLevelName.Contains ("master") || Application.loadedLevelName.Contains("hard") || Application.loadedLevelName.Contains ("vHard")) {
						return true;
				}
				return false;
		}
}
