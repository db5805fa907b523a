using UnityEngine;

public class renderIf : MonoBehaviour {

		public string target;
		public string target2;
		public string target3;


		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				// Shown while any of the three keys exceeds zero; an unset one reads as 0. Once
				// inactive, Update stops.
				gameObject.SetActive (PlayerPrefs.GetInt (target) > 0 || PlayerPrefs.GetInt (target2) > 0 || PlayerPrefs.GetInt (target3) > 0);
		}
}
