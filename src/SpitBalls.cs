/*
 * Spawns a copy of originalBall five units above this object each time more than timeToSpawn
 * seconds have built up; time only builds while ball.playing or alwaysOn is true.
 */
using UnityEngine;

public class SpitBalls : MonoBehaviour {

	// Use this for initialization
	public GameObject originalBall;
	public float timeToSpawn=1f;
	public bool alwaysOn;
	float timePassed=0;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(ball.playing || alwaysOn)
		{
	
			timePassed+=Time.deltaTime;
		}
		
		
		if(timePassed>timeToSpawn)
		{
			timePassed=0;
			GameObject instantiatedBall=Instantiate(originalBall) as GameObject;
			instantiatedBall.transform.position=new Vector3(transform.position.x,transform.position.y+5,transform.position.z);
			
			
			
		}
	}
}
