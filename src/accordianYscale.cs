using UnityEngine;

public class accordianYScale : MonoBehaviour {

	private float scaleY;
	static float rate=.5f;
	private float change=rate;
	// Use this for initialization
	void Start () {
		scaleY=transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale=new Vector3(transform.localScale.x,scaleY+change*Time.deltaTime,transform.localScale.z);

		scaleY=transform.localScale.y;
		// Y scale ping-pongs between 0.1 and 1 at 0.5 per second, so one sweep takes about 1.8
		// seconds.
		if(scaleY>=1)
		{
			change=-rate;
		}
		if(scaleY<=.1f)
		{
			change=rate;
		}
	}
}
