/*
 * Moves the object along its own y axis, or x when leftRight is set, at factor units per second,
 * reversing when the world position reaches the bounds set relative to where it started.
 */
using UnityEngine;

public class moveUpDown : MonoBehaviour {

		public float factor = 65.0f;
		float effectiveFactor;
	public float min;
		public float max = 100;
		public bool leftRight = false;
		public bool once = false;
		bool stop = false;
		// Use this for initialization
		void Start () {
				if (!leftRight) {
						// Turns the offsets into absolute bounds: a start at y 5 with min 0 and
						// max 100 gives 5 to 105.
						min += transform.position.y;
						max += transform.position.y;
				} else {
						min += transform.position.x;
						max += transform.position.x;
				}



				effectiveFactor = factor;
		
		}
		
		// Update is called once per frame
		void Update () {

				if (stop) { return; }
				if (leftRight) {
						transform.Translate (Time.deltaTime * effectiveFactor, 0, 0);
				} else {
						transform.Translate (0, Time.deltaTime * effectiveFactor, 0);
				}
				float position = 0;
				if (!leftRight) {
						position = transform.position.y;
				} else {
						position = transform.position.x;
				}
		
				// With once set, the first bound reached sets stop; the direction still flips
				// here, but Update returns early from then on.
				if (position >= max) {
						if (once) {
						 stop = true;
						}
							effectiveFactor = -factor;
				}
		
				if (position <= min) { 
				if (once) {
					stop = true;
				}
		effectiveFactor = factor;
		}
		}
}
