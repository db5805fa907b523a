using UnityEngine;

public class hideOnTrigger1 : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				// Reads a static flag on ball, polled every frame.
				if (ball.trigger1) {
						Destroy (gameObject);
				}
		}
}
