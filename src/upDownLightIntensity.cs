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
		// Direction flips once intensity leaves 0..3, so it may overshoot by one frame's step
		// before turning.
		if(thisLight.intensity <= 0f || thisLight.intensity >= 3f) {
			alternator = !alternator;
		}
		if(alternator) {
			// 1.4 per second gives a full sweep between 0 and 3 in about 2.1 seconds.
			thisLight.intensity += intensityChange*Time.deltaTime;
		} else {
			thisLight.intensity -= intensityChange*Time.deltaTime;
		}
	}
}
