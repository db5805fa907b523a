using UnityEngine;

public class fadeIn : MonoBehaviour {

	Renderer r;

	GameObject player;

	public int distanceToHide = 7;

	// Use this for initialization
	void Start () {
		player = GameObject.Find ("ball");
		r = gameObject.GetComponent<Renderer>();

	}

	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(player.GetComponent<Transform> ().position, GetComponent<Transform> ().position);

			// Only the renderer is toggled, so colliders and scripts keep running while the object
			// is hidden.
			if (distance > distanceToHide) {
				r.enabled = false;
				return;
			}

			r.enabled = true;
	}

	/// <summary>
	/// Has no caller.
	/// </summary>
	void enableChildren(GameObject g, bool en) {
		foreach (GameObject child in g.GetComponentsInChildren<GameObject>()) {
			Renderer r = child.GetComponent<Renderer>();
			r.enabled = en;
		}
	}


}
