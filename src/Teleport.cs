/*
 * Loads the target scene when "ball" or "box" enters, storing a map position under mapX, mapY and
 * mapZ only when all three values are non-zero, and otherwise deleting mapX. Any other entering
 * object is destroyed.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {

	// Use this for initialization
	public string target;
	

	public float arbitraryMapX;
	public float arbitraryMapY;
	public float arbitraryMapZ;
	void Start () {
	
	}


	
	void OnTriggerEnter(Collider other) {
        
		if ( other.gameObject.name == "ball" || other.gameObject.name=="box") {		
			ball.playing=false;
			if(arbitraryMapX!= 0 && arbitraryMapY!=0 && arbitraryMapZ!=0 )
			{
				PlayerPrefs.SetFloat("mapX",arbitraryMapX);
				PlayerPrefs.SetFloat("mapY",arbitraryMapY);
				PlayerPrefs.SetFloat("mapZ",arbitraryMapZ);
			}
			else
			{
				PlayerPrefs.DeleteKey("mapX");
			}
			Application.LoadLevel(target);
		}
		else
		{
			Destroy(other.gameObject);
		}
		
    }
}
