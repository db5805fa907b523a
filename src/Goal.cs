/*
 * Ends a level when an object named "ball" or "box" enters the trigger: Update pulls that object
 * onto the goal, stops and shrinks it, then beatLevel records progress and loads the next scene,
 * or the credits scene loads when credits is set. Pulling and shrinking run on separate timers,
 * and the shrink timer decides when the scene changes.
 */
using UnityEngine;
using System.IO;

public class Goal : MonoBehaviour {
	

	
	float tFactor=1;
	float tFactor2=.1f;
	
	float factor = startFactor;
	const float startFactor=100;

	public string overrideTarget;
	public bool credits;
	float timeScalar=1;
	float timeScalar2=1;
	Color lineColor;
	
	bool levelBeaten=false;
	GameObject winner;
	// Use this for initialization
	void Start () {
		if(credits)
		{
			// With credits set, the shrink takes 100 seconds instead of 10.
			tFactor2=.01f;
		}
	}
	
	
	
	void enterLevelSpitOut(StreamWriter sw)
	{
		sw.WriteLine ( System.DateTime.Now + "|EnteredLevel:_"+Application.loadedLevelName + "_|_" + PlayerPrefs.GetInt(Application.loadedLevelName+"_enters") + "_|_SpaceGems_" + PlayerPrefs.GetInt("gems"));
	}
	
	void OnGUI()
	{
		if(levelBeaten)
		{
			GUIStyle style=new GUIStyle();
			style.alignment=TextAnchor.MiddleCenter;
			style.fontSize=30;
			style.normal.textColor=Color.white;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if(levelBeaten)
		{
			ball.playing=false;
			ball.justCamera=true;
			
			timeScalar-=Time.deltaTime*tFactor;
			timeScalar=Mathf.Max(timeScalar,0);
			
			timeScalar2-=Time.deltaTime*tFactor2;
			timeScalar2=Mathf.Max(timeScalar2,0);
			
			// The scalar grows from 0 to 1 over one second, and each frame the winner covers that
			// fraction of its remaining distance; for example, at half a second it moves half the
			// remaining gap, and it reaches the goal once the scalar hits 1.
			float scalar=1-timeScalar;
			winner.transform.position=new Vector3(winner.transform.position.x+scalar*(gameObject.transform.position.x-winner.transform.position.x),
											winner.transform.position.y+scalar*(gameObject.transform.position.y-winner.transform.position.y),
											winner.transform.position.z+scalar*(gameObject.transform.position.z-winner.transform.position.z));
			
			try
			{
				winner.GetComponent<Rigidbody>().velocity=new Vector3(0,0,0);
			}
			
			catch( System.Exception e )
			{
			}
			winner.GetComponent<Collider>().enabled=false;
			// The scale falls from 1 at tFactor2 per second, so at 0.1 it reaches zero after 10
			// seconds.
			winner.transform.localScale=new Vector3(timeScalar2,timeScalar2,timeScalar2);
		}
		
		if(levelBeaten && timeScalar2<=0 &&!credits)
		{
			
			beatLevel();
		}
		else if(levelBeaten && timeScalar2<=0 &&credits)
		{
			Application.LoadLevel("credits");
		}
		
		
		
		
		// All three keys must go down in the same frame, because GetKeyDown is true only on the
		// frame of the press.
		if(Input.GetKeyDown(KeyCode.F10) &&Input.GetKeyDown(KeyCode.F9) && Input.GetKeyDown(KeyCode.F11))
		{
			beatLevel();
		}
		
	}
	
	
	void OnTriggerEnter(Collider other) {
		if(PlayerPrefs.HasKey("hasBall") ==false && Application.loadedLevelName == "intro")
		{
			return;
		}
		
		if(other.gameObject.name == "ball" ||other.gameObject.name=="box" )
		{
			ball.justCamera=true;
			winner=other.gameObject;
			levelBeaten=true;
		}
    }
	void beatLevelSpitOut(StreamWriter sw)
	{
		sw.WriteLine (System.DateTime.Now +  "|BeatLevel:_"+Application.loadedLevelName + "_|_" + PlayerPrefs.GetInt(Application.loadedLevelName+"_enters") + "_|_SpaceGems_" + PlayerPrefs.GetInt("gems"));
	}
	
	
	void beatLevel()
	{
		ball.justCamera=false;
		Time.timeScale=1;
		if(overrideTarget != null && overrideTarget!=string.Empty)
		{
			Application.LoadLevel(overrideTarget);
		}
		else
		{
			// A gem is granted only while this level's saved value is 0; the next line overwrites
			// that value with the level's enter count.
			if(PlayerPrefs.GetInt(Application.loadedLevelName)==0)
			{
				PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+1);
			}
			PlayerPrefs.SetInt(Application.loadedLevelName,PlayerPrefs.GetInt(Application.loadedLevelName+"_enters"));
			Application.LoadLevel(PlayerPrefs.GetString("hub"));
		}
	}
}
