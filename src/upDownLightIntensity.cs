using UnityEngine;

public class upDownLightIntensity : MonoBehaviour {
	Light thisLight;
	bool alternator;
	float intensityChange = 1.4f;
	void Start() {
		thisLight = GetComponent<Light>();
	}

	// Update is called once per frame
	void Update () {
		// Direction turns up at 0 and down at 3, so a frame that overshoots is followed back into
		// range.
		if(thisLight.intensity <= 0f) {
			alternator = true;
		} else if(thisLight.intensity >= 3f) {
			alternator = false;
		}
		if(alternator) {
			// 1.4 per second gives a full sweep between 0 and 3 in about 2.1 seconds.
			thisLight.intensity += intensityChange*Time.deltaTime;
		} else {
			thisLight.intensity -= intensityChange*Time.deltaTime;
		}
	}
}
