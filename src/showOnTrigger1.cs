using UnityEngine;

public class showOnTrigger1 : MonoBehaviour {
	Renderer r;
	// Use this for initialization
	void Start () {
		r = gameObject.GetComponent<Renderer>();
		r.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Never hidden again once shown.
		if (ball.trigger1) {
			r.enabled = true;
		}
	}
}
