/*
 * When "ball" or "box" enters the trigger, magneticObject loses its Rigidbody and is parented to
 * player, so it then moves with player; player falls back to the scene object named "ball".
 */
using UnityEngine;

public class absorb : MonoBehaviour {

    public GameObject player;
    public GameObject magneticObject;
    private Rigidbody myBody;

	// Use this for initialization
	void Start () {
        if (player == null)
        {
            player = GameObject.Find("ball");
        }
        myBody = magneticObject.GetComponent<Rigidbody>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ball" || other.gameObject.name == "box")
        {
            Destroy(magneticObject.GetComponent<Rigidbody>());
            magneticObject.transform.parent = player.transform;
        }
    }
}
