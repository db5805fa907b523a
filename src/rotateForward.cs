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
				// Rotate works in local space, so Vector3.forward is the object's own forward axis.
				transform.Rotate (Vector3.forward * (rotSpeed * Time.deltaTime));
		}
}
