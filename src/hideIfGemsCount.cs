using UnityEngine;

public class hideIfGemsCount : MonoBehaviour {

	public int target;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Hides once gems reach target. After deactivation Update stops, so it never reappears by
		// itself.
		gameObject.SetActive (PlayerPrefs.GetInt ("gems") < target);
	}
}
