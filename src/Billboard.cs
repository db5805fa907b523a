using UnityEngine;

/// <summary>
/// Turns to face the main camera every frame, with world down as its up.
/// </summary>
public class Billboard : MonoBehaviour {
 
	// Use this for initialization
	void Start () {
	
		this.transform.LookAt( Camera.main.transform.position, -Vector3.up);	}
	
	// Update is called once per frame
	void Update () {
		
		this.transform.LookAt( Camera.main.transform.position, -Vector3.up);
	}

}
