using UnityEngine;

public class HideIfOne : MonoBehaviour {

	// Use this for initialization
	public string target;
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		// Hidden once target exceeds zero; Update then stops, so it never reappears.
		gameObject.SetActive( PlayerPrefs.GetInt(target)<=0) ;
		
	}
}
