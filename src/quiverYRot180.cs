using UnityEngine;

public class quiverYRot180 : MonoBehaviour {

		Vector3 rot;
		float minmax = 1.0f;

		// Use this for initialization
		void Start () {
				rot = transform.eulerAngles;
		}
		
		// Update is called once per frame
		void Update () {

				// Random jitter of up to 1 degree per axis around the start angles, never adding
				// up over time.
				transform.eulerAngles = new Vector3 (rot.x + Random.Range (-minmax, minmax), rot.y + Random.Range (-minmax, minmax), rot.z + Random.Range (-minmax, minmax));
		}
}
