/*
 * Squashes the object flat after any collision, shrinking its height by 1.8 per second and its
 * sphere collider with it, then removes it 100 frames after the height bottoms out.
 */
using UnityEngine;

public class droplet : MonoBehaviour {

		bool smooshing = false;
		float factor = 1.8f;
		int framesToLiveAfterSmoosh = 100;
	
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				if (smooshing) {
						float scaleY = transform.localScale.y - Time.deltaTime * factor;
						scaleY = Mathf.Max (scaleY, 0.01f);
						transform.localScale = new Vector3 (transform.localScale.x, scaleY, transform.localScale.z);
						GetComponent<SphereCollider> ().radius = scaleY * 0.5f;

						// The exact comparison holds because Mathf.Max returns the 0.01 floor
						// itself; a height of 1 reaches it after 0.99 / 1.8 ≈ 0.55 s.
						if (scaleY == 0.01f) {
								framesToLiveAfterSmoosh --;
								transform.localRotation = new Quaternion();
						}
				}


				if (framesToLiveAfterSmoosh <= 0) {
						Destroy (gameObject);
				}
		}

		void OnCollisionEnter(Collision other) {
				smooshing = true;
		}
}
