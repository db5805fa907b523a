using UnityEngine;

public class destroyOnTouch : MonoBehaviour {

	public GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
				// Only the player forms, matched by object name, destroy the target.
				if (other.gameObject.name == "ball" || other.gameObject.name == "box") {
						Destroy(target);

				}
		}
}
