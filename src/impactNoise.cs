using UnityEngine;

public class impactNoise : MonoBehaviour {

	public AudioSource impact;
	float timePassed;
	/// <summary>
	/// Impacts during the first 0.4 s after start are ignored.
	/// </summary>
	float initialDelay = 0.4f; //this is needed for situations where there would normally be an undesirable track when things are set up
	bool armed = false;
	public bool impactForce = false; //some game objects just bounce off their own impactMaterial so they need a little force added on impact
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!armed) {
				timePassed += Time.deltaTime;
				if (timePassed > initialDelay) {
						armed = true;
				}
		}
	}

	void OnCollisionEnter(Collision other) {
		if (armed) {
			// With no external source, this object's own AudioSource is used.
			if (impact == null) { //if no impact defined use the normal one always playing from this script
				if (impactForce) { //impact force doesn't occur in the above case since it's only for something like the moving boxes
					// A 5-unit impulse along world +z on each impact.
					GetComponent<Rigidbody> ().AddForce (0,0,5, ForceMode.Impulse); 
				}
				GetComponent<AudioSource>().Play ();
			} else {
				impact.Play ();
			}
		}
	}	
}
