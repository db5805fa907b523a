using UnityEngine;

public class DeleteSave : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	
	
	}
	
	// Update is called once per frame
	void Update () {
	}


	void OnTriggerEnter(Collider other) {
        
		if ( other.gameObject.name == "ball" || other.gameObject.name=="box" ) {	
			PlayerPrefs.DeleteAll();	
			// After wiping every key, hub is set again so Goal can load it.
			PlayerPrefs.SetString("hub","hubhub");
			Application.LoadLevel("intro");
		}
		else
		{
			Destroy(other.gameObject);
		}
		
    }
	
}
