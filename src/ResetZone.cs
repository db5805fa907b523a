using UnityEngine;

public class ResetZone : MonoBehaviour {

	// Use this for initialization
	public bool disposeOfMapX;
	
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}


	
	void OnTriggerEnter(Collider other) {
        
		if ( other.gameObject.name == "ball" || other.gameObject.name=="box") {		
			// Deleting mapX before reloading clears the saved teleport spot, which UpForce also
			// checks on Start.
			if(disposeOfMapX)
			{
				PlayerPrefs.DeleteKey("mapX");
				string level=Application.loadedLevelName;
				Application.LoadLevel(level);

			}
			else
			{
				ball.resetLevel();
			}

		}
		
    }
}
