/*
 * Catches the object once it falls to yFloor or lower and puts it back at yCeiling with the same x
 * and z, playing the sound each time; with the defaults, a fall to -10 returns it to 25.
 */
using UnityEngine;

public class mapMinHeight : MonoBehaviour {

		float effectiveForce = 450.0f;
		float jetpackUp = 7000.0f;
		public AudioSource sound;
		Transform ballbody;


		public float yFloor = -10;
		public float yCeiling = 25;

		// Use this for initialization
		void Start () {
				ballbody = gameObject.GetComponent<Transform> ();
		}
		
		// Update is called once per frame
		void Update () {

				Vector3 ballLocation = gameObject.GetComponent<Transform> ().position;

				if (ballLocation.y <= yFloor) {
						ballbody.position = new Vector3 (ballbody.position.x, yCeiling, ballbody.position.z);
						sound.Play();
				}


		}
}
