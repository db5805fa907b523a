using UnityEngine;

public class rotate : MonoBehaviour {

	public float rotSpeed = 65.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates around the local y axis.
		transform.Rotate (Vector3.up * (rotSpeed * Time.deltaTime));
	}
}
