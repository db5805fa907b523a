using UnityEngine;

public class renderIfGemsCount : MonoBehaviour {
	
	public int target;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once inactive, the object cannot turn itself back on.
		gameObject.SetActive (PlayerPrefs.GetInt ("gems") >= target);
	}
}
