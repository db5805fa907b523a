using UnityEngine;

public class rotateY : MonoBehaviour {

	/// <summary>
	/// Unused.
	/// </summary>
	private float rotSpeed = 65.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
