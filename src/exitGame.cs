using UnityEngine;

public class exitGame : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
	
		}

		void OnTriggerEnter(Collider other) {
				if (other.gameObject.name == "ball" || other.gameObject.name == "box") {
						// Application.Quit does nothing in the editor, so the print shows the
						// trigger fired.
						print ("QUIT!");
						Application.Quit ();
				} else {
						// Anything other than the player entering is destroyed.
						Destroy (other.gameObject);
				}
		}
}
