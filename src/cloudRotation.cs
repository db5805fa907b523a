using UnityEngine;

public class CloudRotation : MonoBehaviour {
	
	public float planetSpeedRotation=3.0f;//time the planet need to rotate.
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // planetSpeedRotation is in degrees per second; Rotate defaults to local space.
        transform.Rotate(Vector3.up * Time.deltaTime * planetSpeedRotation);//rotate to the Y axis in the world.
	}
}
