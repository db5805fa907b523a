/*
 * Hides the cursor and fades in a "Press Any Key" label. Any key loads the scene named by the
 * "hub" preference (default "hubhub") when "hasBall" is set, and "intro" otherwise. F11 instead
 * starts a preview pass: this object survives scene loads, starts from scene index 0, saves a
 * screenshot after each load, and moves to the next index after more than 100 frames.
 */
using UnityEngine;

public class titleScreen : MonoBehaviour {
	bool collectPicsMode;
	int collectUps;
	float fontC;
	float factor = 40f;

	void Start() {
		Cursor.visible = false;
	}

	public void capturePic() {
		Application.CaptureScreenshot(Application.loadedLevelName + "_Preview.png");
	}

	void OnLevelWasLoaded(int level){
		if(collectPicsMode) {
			print(Application.loadedLevelName + "!!" + level);
			collectUps = 0;
			capturePic();
		}
	}

	// Update is called once per frame
	void Update () {
		if(collectPicsMode) {
			collectUps++;
			if(collectUps > 100) {
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		} else {

			// Preferences are cleared only when both keys go down in the same frame, and the F11
			// branch below then runs as well.
			if(Input.GetKeyDown(KeyCode.F12) && Input.GetKeyDown(KeyCode.F11)) {
				PlayerPrefs.DeleteAll();
			}
			if(Input.GetKeyDown(KeyCode.F11)) {
				PlayerPrefs.SetInt("noGUI",1);
				collectPicsMode = true;
				print(Application.loadedLevelName + "!!");
				DontDestroyOnLoad(this);
				Application.LoadLevel(0);
			} else if (Input.anyKeyDown) {
				PlayerPrefs.SetInt("noGUI",0);
			

				if(!PlayerPrefs.HasKey("hub")) {
					PlayerPrefs.SetString("hub","hubhub");
				}
				if(PlayerPrefs.HasKey("hasBall")) {
					Application.LoadLevel(PlayerPrefs.GetString("hub"));
				} else {
					Application.LoadLevel("intro");
				}
			}
		}
	}

	void OnGUI() {
		GUIStyle labStyle = new GUIStyle();
		labStyle.alignment = TextAnchor.LowerCenter;
		labStyle.normal.textColor = new Color(1f,1f,1f,fontC);
		labStyle.fontSize = 80;
		// Each call adds deltaTime/factor, so at one call per frame the label reaches white after
		// about 40 seconds; this grey replaces the colour set above.
		fontC += Time.deltaTime/factor;
		labStyle.normal.textColor = new Color(fontC,fontC,fontC);
		if(PlayerPrefs.GetInt("noGUI") == 1) {
		} else {
		GUI.Label(new Rect(0,0,Screen.width,Screen.height), "Press Any Key",labStyle);
		}
	}
}
