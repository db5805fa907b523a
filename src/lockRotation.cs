using UnityEngine;

public class lockRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Reset every frame, so rotation from physics or parents never shows.
		gameObject.GetComponent<Transform>().eulerAngles = new Vector3(0,0,0);
	}
}
