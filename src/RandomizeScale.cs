using UnityEngine;

public class RandomizeScale : MonoBehaviour {

	// Use this for initialization
	float vari=.1f;
	Vector3 initialScale;
	
	void Start () {
		initialScale=gameObject.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		
		// About one frame in ten, rescale each axis within 0.1 of its start, e.g. 1 becomes 0.9 to
		// 1.1.
		if(Random.Range(0,10)<1)
		{
			gameObject.transform.localScale= new Vector3(Random.Range(initialScale.x-vari,initialScale.x+vari),Random.Range(initialScale.y-vari,initialScale.y+vari),Random.Range(initialScale.z-vari,initialScale.z+vari));
		}
	}
}
