/*
 * Moves the object up and down between its starting height and two units above it, at 0.2 units
 * per second, reversing direction at each end.
 */
using UnityEngine;

public class BoxCrusher : MonoBehaviour {

	
	float factor=.2f;
	float maxOffset=2;
	bool up=true;
	float heightOffset;
	float origY;
		// Use this for initialization
	void Start () {
		
		origY=gameObject.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if(up)
		{
			heightOffset+=Time.deltaTime*factor;
		}
		else
		{
			heightOffset-=Time.deltaTime*factor;
		}
		
		// Clamping before flipping keeps the offset within 0 to 2 even when a long frame
		// overshoots an end.
		if(heightOffset>maxOffset)
		{
			heightOffset=maxOffset;
			up=!up;
		}
		if(heightOffset<0)
		{
			heightOffset=0;
			up=!up;
		}
		
		gameObject.transform.position=new Vector3(gameObject.transform.position.x,origY+heightOffset,gameObject.transform.position.z);
		
	}
}
