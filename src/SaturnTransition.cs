/*
 * Plays the final transition when "ball" or "box" enters the trigger: the object is parented to
 * saturn so it follows it, the platform is destroyed, the goal is hidden and saturn's sound plays.
 * From then on, Update holds the object still and OnGUI draws the closing text and marks the game
 * as won.
 */
using UnityEngine;

public class SaturnTransition : MonoBehaviour {

	// Use this for initialization
	GameObject winner;
	bool levelBeaten=false;
	
	public GameObject saturn;
	public GameObject goal;
	public GameObject plat;
	void Start () {
	}
	
	void OnGUI()
	{
		if(levelBeaten)
		{		
			GUIStyle style=new GUIStyle();
			style.alignment=TextAnchor.LowerCenter;
			style.normal.textColor=Color.white;
			style.fontSize=45;
			
			// When the saved "noGUI" value is 1, the method returns before drawing, so "won" is
			// not set on that frame either.
			if(PlayerPrefs.GetInt("noGUI")==1)
			{
				return;
			}
			
			
			GUI.Label(new Rect(0,-50,Screen.width,Screen. height),"Music by Jordan Vale",style);
			GUI.Label(new Rect(0,0,Screen.width,Screen. height),"A Riley Stone Game",style);
			GUI.Label(new Rect(0,-200,Screen.width,Screen. height),"  M. Mode unlocked. M key to reset game into M mode.",style);
			GUI.Label(new Rect(0,-150,Screen.width,Screen. height),"  This will reset your progress.",style);
			PlayerPrefs.SetInt("won",1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(levelBeaten)
		{
			try
			{
				winner.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
			}
			
			catch( System.Exception e )
			{
			}
			winner.GetComponent<Collider>().enabled=false;
		}
	}


    void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "ball" ||other.gameObject.name=="box" )
		{
			ball.justCamera=true;
			winner=other.gameObject;
			levelBeaten=true;
			
			winner.transform.SetParent(saturn.transform);
			Destroy(plat);
			goal.GetComponent<Renderer>().enabled=false;
				saturn.GetComponent<AudioSource>().Play();	
			
		}
    }
}
