using UnityEngine;

public class trigger1 : MonoBehaviour {

	void Start () {
	
	}
	
	/// <summary>
	/// Only an object named exactly "ball" sets the flag; the flag is never cleared here.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "ball") {
			ball.trigger1 = true;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
