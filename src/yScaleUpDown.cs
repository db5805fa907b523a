/*
 * Moves the y scale back and forth between the starting scale plus min and the starting scale plus
 * max, at factor units per second, reversing and clamping at each bound.
 */
using UnityEngine;

public class yScaleUpDown : MonoBehaviour {

	public float factor = 65;
	float effectiveFactor;
	public float max = 1;
	public float min;
	
	float currentYScale;
	bool stop;
	
	void Start () {
		// The bounds are offsets from the starting y scale. With a starting y of 2 and the default
		// values, the scale runs from 2 to 3 and starts at 2.
		min += transform.localScale.y;
		max += transform.localScale.y;
		currentYScale = min;
		effectiveFactor = factor;
	}
	
	// Update is called once per frame
	void Update () {
		currentYScale+=effectiveFactor*Time.deltaTime;
		if(currentYScale >= max) {
			effectiveFactor = -1f*effectiveFactor;
			currentYScale = max;
		} else if(currentYScale <= min) {
			effectiveFactor = -1f*effectiveFactor;
			currentYScale = min;
		}
		transform.localScale = new Vector3(transform.localScale.x, currentYScale, transform.localScale.z);
	}
}
