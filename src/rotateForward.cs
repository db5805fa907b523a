using UnityEngine;

public class rotateForward : MonoBehaviour {

		public float rotSpeed = 65.0f;
		public bool going = true;

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				if (!going) { return; }
				// transform.forward is a world vector used in local space, so the axis changes
				// with rotation.
				transform.Rotate (transform.forward * (rotSpeed * Time.deltaTime));
		}
}
