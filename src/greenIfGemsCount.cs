using UnityEngine;

public class greenIfGemsCount : MonoBehaviour {

	public int target;
	public Material green;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Inclusive: exactly target gems is enough.
		if (PlayerPrefs.GetInt ("gems") >= target) {
				gameObject.GetComponent<MeshRenderer> ().material = green;
		}
	}
}
