/*
 * Clears "hasBall" on start, then, while that preference is absent, shows yellow control hints
 * that stack downward as the object's z position passes set thresholds. Each added line sits 40
 * pixels lower and is drawn 0.1 darker than the one above it.
 */
using UnityEngine;

public class tutorialText : MonoBehaviour {
	public Font f;
	float fontC = 1f;
	bool seenTut;

	// Use this for initialization
	void Start () {
		// Deleting the key here makes the hints show whenever this scene starts; while the key is
		// set, OnGUI returns before drawing.
		PlayerPrefs.DeleteKey("hasBall");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {
		if(PlayerPrefs.HasKey("hasBall")) {
			return;
		}
		float theZ = transform.position.z;
		GUIStyle labStyle = new GUIStyle();
		labStyle.alignment = TextAnchor.MiddleCenter;
		labStyle.normal.textColor = Color.white;
		labStyle.fontSize = 40;
		labStyle.font = f;
		int h = 120;
		float theFont = fontC;
		labStyle.normal.textColor = new Color(theFont,theFont,0f);
		GUI.Label(new Rect(0,h,Screen.width,Screen.height), "Left stick to go (WASD on keyboard)",labStyle);
		// Thresholds add up: at z = 35 the lines for z > 10, 20 and 30 also show, giving four
		// lines with colour levels 1, 0.9, 0.8 and 0.7.
		if(theZ > 10f) {
			h += 40;
			theFont -= 0.1f;
			labStyle.normal.textColor = new Color(theFont,theFont,0f);
			GUI.Label(new Rect(0,h,Screen.width,Screen.height), "Right stick for camera (Mouse, Mouse Wheel to adjust, F9 to invert)",labStyle);
		}
		if(theZ > 20f) {
			h += 40;
			theFont -= 0.1f;
			labStyle.normal.textColor = new Color(theFont,theFont,0f);
			GUI.Label(new Rect(0,h,Screen.width,Screen.height), "Ⓧ to reset level (R on keyboard)",labStyle);
		}
		if(theZ > 30f) {
			h += 40;
			theFont -= 0.1f;
			labStyle.normal.textColor = new Color(theFont,theFont,0f);
			GUI.Label(new Rect(0,h,Screen.width,Screen.height), "START to exit level (Esc on keyboard)",labStyle);
		}
		if(theZ > 55f) {
			h += 40;
			theFont -= 0.1f;
			labStyle.normal.textColor = new Color(theFont,theFont,0f);
			GUI.Label(new Rect(0,h,Screen.width,Screen.height), "Get the ball",labStyle);
		}
		if(theZ > 70f) {
			seenTut = true;
		}
		if(seenTut) {
		}
	}
}
