using UnityEngine;

public class localYTeleport : MonoBehaviour {

	/// <summary>
	/// Only destination's y is used; x and z are kept from the entering collider.
	/// </summary>
	public GameObject destination;
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		// Repositions whatever enters, without any name check.
		other.GetComponentInParent<Transform> ().position = new Vector3(other.gameObject.transform.position.x, destination.gameObject.transform.position.y, other.gameObject.transform.position.z);
	}
}
