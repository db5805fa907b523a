using UnityEngine;
using UnityEngine.UI;


public class TextSpaceGemsOutOf : MonoBehaviour {

	
	public int spaceGems;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		if( PlayerPrefs.GetInt("gems") > spaceGems  ) {
        }
		else
		{
			GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("gems") + " / " + spaceGems;
		}
		
		// Shows collected gems over spaceGems, e.g. 3 of 20 as "3 / 20".
		GetComponent<Text>().text = string.Empty + PlayerPrefs.GetInt("gems") + " / " + spaceGems;
	}
}
