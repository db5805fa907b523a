/*
 * Level portal: it shows a preview sprite and paints the sirens green once the destination level's
 * PlayerPrefs value is above zero. When the ball or box enters, it pulls that object in, shrinks
 * it, saves the portal position and loads the destination level.
 */
using UnityEngine;
using System.Collections.Generic;

public class portal : MonoBehaviour {

		private bool ballInside = false;
		public string levelDestination;

		public Material green;

		public List<GameObject> sirens;

	public GameObject preview;

		bool matSet = false;

		bool levelEnter = false;
		GameObject winner;


		/* this script manages the floor and teleporter for levels */

		float tFactor = 2; //move ball towards portal quickly
		float tFactor2 = 1.75f; //disappear ball / load level sooner
		float timeScalar = 1;
		float timeScalar2 = 1;

		// Use this for initialization
		void Start () {

			SpriteRenderer sr = preview.GetComponent<SpriteRenderer> ();
			// The preview comes from a Resources asset named after the level plus "_Preview"; if
			// none is found, the sprite already set stays.
			Sprite sprite = Resources.Load <Sprite> (levelDestination + "_Preview");
			if (sprite != null) {
				sr.sprite = sprite;
			}
				
		}
		
		// Update is called once per frame
		void Update () {
				if (sirens != null && !matSet) {
				// matSet makes the recolouring run once, and an unset key reads as 0, so nothing
				// changes until the level has a positive value.
				if (PlayerPrefs.GetInt (levelDestination) > 0) {
								matSet = true;
								foreach (GameObject siren in sirens) {
						siren.GetComponent<MeshRenderer>().material = green;
				}
				}
				}

				if (levelEnter) {
					// Holds ball.playing false and ball.justCamera true on every frame of the
					// pull, and speeder.cs keeps camera control on while either is set.
					ball.playing = false;
					ball.justCamera = true;
					// timeScalar falls at 2 per second and timeScalar2 at 1.75, so the pull
					// finishes after 0.5 s and the shrink and level load after about 0.57 s.
					timeScalar -= Time.deltaTime * tFactor;
					timeScalar = Mathf.Max (timeScalar, 0);
					timeScalar2 -= Time.deltaTime * tFactor2;
					timeScalar2 = Mathf.Max (timeScalar2, 0);
					
					float mag = 1 - timeScalar;
					float x,y,z,x1,y1,z1;
					x = gameObject.transform.position.x;
					y = gameObject.transform.position.y;
					z = gameObject.transform.position.z;
					
					x1 = winner.transform.position.x;
					y1 = winner.transform.position.y;
					z1 = winner.transform.position.z;
					
					// Moves the winner a fraction mag of its remaining distance to the portal each
					// frame, so it closes in faster as mag approaches 1.
					winner.transform.position = new Vector3(x1 + mag * (x - x1), y1 + mag * (y - y1), z1 + mag * (z - z1));
					// A winner without a Rigidbody throws here, and the catch lets the pull
					// continue.
					try {
					winner.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
					} catch (System.Exception) {
						
					}
					winner.GetComponent<Collider>().enabled = false;
					winner.transform.localScale = new Vector3(timeScalar2, timeScalar2, timeScalar2);
					
					if (timeScalar2 <= 0) {
						
						// The portal position is saved as mapX, mapY and mapZ before loading, and
						// steamTest.cs deletes mapX.
						PlayerPrefs.SetFloat ("mapX", gameObject.transform.position.x);
						PlayerPrefs.SetFloat ("mapY", gameObject.transform.position.y);
						PlayerPrefs.SetFloat ("mapZ", gameObject.transform.position.z);
						
						
						Application.LoadLevel (levelDestination); 
					}


				}

		}

		void OnTriggerEnter(Collider other) {
				if (other.name == "ball" || other.name == "box") {
					winner = other.gameObject;
					levelEnter = true;
				}
		}
}
