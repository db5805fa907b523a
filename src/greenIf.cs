using UnityEngine;

public class greenIf : MonoBehaviour {

		public string target;
		public Material green;

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				// A missing key reads as 0, so the material stays unchanged until the key is set.
				if (PlayerPrefs.GetInt (target) > 0) {
						gameObject.GetComponent<MeshRenderer> ().material = green;
				}
		}
}
