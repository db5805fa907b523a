/*
 * Bomb whose timer starts at 5 and drains at twice real time, so it waits 2.5 s, then plays its
 * sound once, enables the explosion collider, grows the explosion object and destroys itself after
 * 0.35 s of growth.
 */
using UnityEngine;

public class capBomb : MonoBehaviour {
    private float timer = 5f;
    private float factor = 2f;
    public GameObject explosionObj;
    private float scaleUpFactor = 21f;
    public AudioSource explositionSound;
    private bool explosionSounded;
    private float accuTime;
    private Vector3 startingScale;
    private Transform explosionTransform;

	// Use this for initialization
	void Start () {
        startingScale = explosionObj.GetComponent<Transform>().localScale;
        explosionTransform = explosionObj.GetComponent<Transform>(); 
	}
	
	// Update is called once per frame
	void Update () {
        startingScale = explosionObj.GetComponent<Transform>().localScale;
        timer -= Time.deltaTime * factor;
        if (timer <= 0) {
            if (!explosionSounded) {
                explositionSound.Play();
                explosionSounded = true;
            }
            explosionObj.GetComponent<MeshCollider>().enabled = true;
            accuTime += Time.deltaTime;
            // Scale is 42 times the time since detonation, reaching about 14.7 by 0.35 s.
            explosionTransform.localScale = new Vector3(2 * scaleUpFactor * accuTime, 2 * scaleUpFactor * accuTime, 2 * scaleUpFactor * accuTime);
        }
        if (accuTime >= 0.35f) {
            Destroy(gameObject);
        }
	}
}
