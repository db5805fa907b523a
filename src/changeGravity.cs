using UnityEngine;

public class changeGravity : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each entry by the ball or box flips that body's gravity, so passing through twice restores
	/// it.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.name == "ball" || other.name == "box") {
			other.GetComponentInParent<Rigidbody> ().useGravity = !other.GetComponentInParent<Rigidbody> ().useGravity;
			GetComponent<AudioSource>().Play();
		}
	}
}
