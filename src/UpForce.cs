using UnityEngine;


public class UpForce : MonoBehaviour {
	
	public bool onlyIfMapXSet;
	public bool onlyIfMapXUnset=true;
	
	// Use this for initialization
	public float amnt=100;
	void Start () {
		// onlyIfMapXUnset wins when both flags are set; with neither set, the push always applies.
		if(onlyIfMapXUnset)
		{
			if(PlayerPrefs.HasKey("mapX"))
			{
				return;
			}
		}
		else if(onlyIfMapXSet && !PlayerPrefs.HasKey("mapX"))
		{
			return;
		}
		GetComponent<Rigidbody>().AddForce(new Vector3(0,amnt,0));
	}
	
	// Update is called once per frame
	void Update () {

	}
}
