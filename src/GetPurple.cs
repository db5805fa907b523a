/*
 * Hides its mesh once the saved "purple" value is 1, and on first contact with the object named
 * "ball" sets that value and plays its sound; the HasKey check keeps the sound from replaying.
 */
using UnityEngine;
using UnityEngine.UI;


public class GetPurple : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("purple")==1)
		{
			GetComponent<MeshRenderer>().enabled =false;
		}
		else
		{
			GetComponent<MeshRenderer>().enabled =true;
		}
		
	}


	
	void OnTriggerEnter(Collider other) {
        
		if ( other.gameObject.name == "ball" && !PlayerPrefs.HasKey("purple")) {	
			PlayerPrefs.SetInt("purple", 1);	
			GetComponent<AudioSource>().Play();
		}
    }
	
}
