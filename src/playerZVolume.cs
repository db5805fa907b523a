using UnityEngine;

public class playerZVolume : MonoBehaviour {

	public Transform player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Volume rises with z: 0 at z = 20, 1 at z = 220.
		this.GetComponent<AudioSource> ().volume = (player.position.z / 200) - 0.1f;
	}
}
