using UnityEngine;

public class colideAfterTime : MonoBehaviour {

	float time;
	public float timeToColideWithPlayer = 3.0f;

	// Use this for initialization
	void Start () {
		// Starts at zero scale so the object grows in from nothing instead of popping in at full
		// size.
		this.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if (time >= timeToColideWithPlayer) {
				// Layer 0 is the default layer, so collisions with the player only begin once the
				// timer has run out.
				this.gameObject.layer = 0;
				}
				
		time += Time.deltaTime;
		float scale = time / timeToColideWithPlayer;
		// Scale reaches 0.5 at the collide time and keeps growing afterwards, with no upper clamp.
		scale = scale * 0.5f;
		this.transform.localScale = new Vector3(scale, scale, scale);
	}
}
