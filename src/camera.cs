/*
 * Third-person camera that rides on the speeder object. Start parents it to speeder, and Update
 * aims at it and pulls the camera in along the speeder-to-camera line when a raycast hits
 * something closer than the starting distance. Whether camRoom is assigned decides if play begins
 * at once, and ball.playing is set to match. OnGUI draws the pause menu, the control hints and a
 * fading level title, and the static fly flag switches to a free-flying camera instead.
 */
using UnityEngine;
using System;
using System.IO;

public class camera : MonoBehaviour {
    public Camera camGame;
    public Camera camRoom;
    public string levelName;
    public bool suppressCameraZooming;

    Vector3 initialRelativePosition;
    GameObject speeder;

    Camera[] cams;
    int currentCam = 0;

    public bool menu = false;
    int move = 5;

    private float mainSpeed = 1f;
    private float shiftAdd = 1f;
    private float maxShift = 100f;
    /// <summary>
    /// Holds the previous mouse position between frames in fly mode; UpdateAsFly briefly reuses it
    /// for the delta and the new angles.
    /// </summary>
    Vector3 lastMouse = new Vector3(255, 255, 255);
    /// <summary>
    /// Shift speed multiplier: grows by elapsed time while Shift is down and halves each frame
    /// otherwise, never dropping below 1.
    /// </summary>
    private float totalRun = 1.0f;

    public static bool fly = false;
    float camSens = 0.15f;

    private static bool CHEATS;

	/// <summary>
	/// Seconds left for the level title; it fades over the last second through alpha.
	/// </summary>
	float time = 5;
    float alpha = 1;
	public static bool showAMsg = true;

    // Use this for initialization
    void Start()
    {
		showAMsg = true;
        CHEATS = PlayerPrefs.GetInt("cheats") == 1;
        Cursor.visible = false;
        speeder = GameObject.Find("speeder");
        // With a room camera assigned, the game camera and ball play wait; Update enables camGame
        // once camRoom is disabled.
        if (camRoom != null) {
            camRoom.enabled = true;
            camGame.enabled = false;
            ball.playing = false;
        } else {
            camGame.enabled = true;
            ball.playing = true;
        }
        // Parenting makes the camera follow speeder, and the starting offset becomes the maximum
        // distance used in Update.
        gameObject.transform.SetParent(speeder.transform);
        initialRelativePosition = getCameraLocalPosition();
    }

    void UpdateAsFly () {
        lastMouse = Input.mousePosition - lastMouse;
        // Mouse delta becomes pitch and yaw: 20 pixels of rightward motion adds 3 degrees of yaw
        // at camSens 0.15.
        lastMouse = new Vector3(-lastMouse.y * camSens, lastMouse.x * camSens, 0);
        lastMouse = new Vector3(transform.eulerAngles.x + lastMouse.x, transform.eulerAngles.y + lastMouse.y, 0);
        transform.eulerAngles = lastMouse;
        lastMouse = Input.mousePosition;
        Vector3 p = GetBaseInput();
        if (Input.GetKey(KeyCode.LeftShift))
        {
            totalRun += Time.deltaTime;
            p = p * totalRun * shiftAdd;
            p.x = Mathf.Clamp(p.x, -maxShift, maxShift);
            p.y = Mathf.Clamp(p.y, -maxShift, maxShift);
            p.z = Mathf.Clamp(p.z, -maxShift, maxShift);
        }
        else {
            totalRun = Mathf.Clamp(totalRun * 0.5f, 1f, 1000f);
            p = p * mainSpeed;
        }
        p = p * Time.deltaTime;
        Vector3 newPosition = transform.position;
        // With Space held the move keeps the old height, so only x and z change.
        if (Input.GetKey(KeyCode.Space))
        { 
            transform.Translate(p);
            newPosition.x = transform.position.x;
            newPosition.z = transform.position.z;
            transform.position = newPosition;
        }
        else
        {
            transform.Translate(p);
        }
    }

    private Vector3 GetBaseInput()
    {
        Vector3 p_Velocity = new Vector3();
        if (Input.GetKey(KeyCode.W))
        {
            p_Velocity += new Vector3(0, 0, 1);
        }
        if (Input.GetKey(KeyCode.S))
        {
            p_Velocity += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.A))
        {
            p_Velocity += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.D))
        {
            p_Velocity += new Vector3(1, 0, 0);
        }
        return p_Velocity;
    }

    /// <summary>
    /// Draws the text in black, then in light grey two pixels up and left, giving a drop-shadow
    /// look; the passed style is left grey.
    /// </summary>
    private void doubleLabel(string msg, GUIStyle gStyle, int yOffset) {
        gStyle.normal.textColor = new Color(0, 0, 0, 1);
        GUI.Label(new Rect(0, 0 + yOffset, Screen.width, Screen.height), msg, gStyle);
        gStyle.normal.textColor = new Color(0.75f, 0.75f, 0.75f, 1);
        GUI.Label(new Rect(-2, -2 + yOffset, Screen.width, Screen.height), msg, gStyle);
    }

    void OnGUI() {
        if (PlayerPrefs.GetInt("noGUI") == 1)
            return;
        if (menu) {
            // An open menu freezes game time; otherwise OnGUI restores normal speed.
            Time.timeScale = 0;
            GUIStyle menuStyle = new GUIStyle();
            menuStyle.normal.textColor = Color.yellow;
            menuStyle.fontSize = 20;
            menuStyle.alignment = TextAnchor.MiddleCenter;
            string s = "SpaceGems: " + PlayerPrefs.GetInt("gems");
            GUI.Label(new Rect(0, -35, Screen.width, Screen.height), s, menuStyle);
            menuStyle.alignment = TextAnchor.MiddleCenter;
            menuStyle.fontSize = 45;
            doubleLabel("Paused", menuStyle, 0);
            doubleLabel("Start: back to hub", menuStyle, 100);
            doubleLabel("A: resume", menuStyle, 150);
        } else {
            Time.timeScale = 1;
        }
		// time falls on each OnGUI call, so the title countdown depends on how often OnGUI runs.
		time -= Time.deltaTime;
		if (time <= 1) {
			alpha = time;
		}

        // Hints show while this camera is disabled and no A press has hidden them; bomb and cube
        // hints appear only once those abilities are saved.
        if (!gameObject.GetComponent<Camera>().enabled && showAMsg) {
            GUIStyle commandsStyle = new GUIStyle();
			commandsStyle.alignment = TextAnchor.LowerCenter;
			commandsStyle.fontSize = 30;
            commandsStyle.normal.textColor = new Color(1, 1, 0, 1);
			GUI.Label(new Rect(0, -30, Screen.width, Screen.height), "Ⓐ to start (left mouse button)", commandsStyle);
			commandsStyle.alignment = TextAnchor.LowerCenter;
			commandsStyle.fontSize = 20;
			commandsStyle.normal.textColor = Color.white;
            string t = "Ⓧ to reset (R), START to exit level (Esc)";
            if (PlayerPrefs.HasKey("hasCube"))
                t += ", Ⓨ to cube (left mouse button)";
            if (PlayerPrefs.HasKey("hasBomb"))
                t += ", Ⓑ to bomb (right mouse button)";
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), t, commandsStyle);
        }
        if (time <= 0)
            return;

        GUIStyle quitLevelStyle = new GUIStyle();
        quitLevelStyle.alignment = TextAnchor.LowerCenter;
        quitLevelStyle.normal.textColor = new Color(0, 0, 0, alpha);
        quitLevelStyle.fontSize = 45;
        string thisLevelName = Application.loadedLevelName;
        // A non-empty levelName on the component replaces the scene name before prefix renaming.
        if (levelName != string.Empty) {
            thisLevelName = levelName;
        }
        thisLevelName = overrides(thisLevelName);
        GUI.Label(new Rect(0, -150, Screen.width, Screen.height), thisLevelName, quitLevelStyle);
        quitLevelStyle.normal.textColor = new Color(1, 1, 1, alpha);
        GUI.Label(new Rect(-2, -152, Screen.width, Screen.height), thisLevelName, quitLevelStyle);
    }

    /// <summary>
    /// Runs each Replace in order on the result, so a scene named "hard3" is shown as "HX - 3".
    /// </summary>
    string overrides(string s)
    {
        s = s.Replace("boxTime", "Orengo - ");
        s = s.Replace("phys", "Orengo 'P' - ");
        s = s.Replace("floor2_", "2nd Floor - ");
        s = s.Replace("hard", "HX - ");
        s = s.Replace("basic", "Baell - ");
        s = s.Replace("sat", "D. Earth Starsphere - ");
        s = s.Replace("hell", "Hell - ");
        s = s.Replace("purp", "Purple - ");
        s = s.Replace("bomb", "B-Dimension - ");
        return s;
    }

    void quitLevelSpitOut(StreamWriter sw)
    {
        // Writes one line: current time, scene name, that scene's entry count from ball.Start, and
        // the gem count.
        sw.WriteLine(System.DateTime.Now + "|QuitLevel:_" + Application.loadedLevelName + "_|_" + PlayerPrefs.GetInt(Application.loadedLevelName + "_enters") + "_|_SpaceGems_" + PlayerPrefs.GetInt("gems"));
    }

    // Update is called once per frame
    void Update()
    {
        // Fly mode takes over completely and keeps ball.playing false, so the ball ignores input.
        if (fly)
        {
            UpdateAsFly();
            ball.playing = false;
            return;
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            PlayerPrefs.SetInt("noGUI", 1);
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            PlayerPrefs.SetInt("noGUI", 0);
        }
        if (camRoom != null && !camRoom.enabled) {
            camGame.enabled = true;
        }

        bool a = Input.GetButton("A") || Input.GetMouseButtonDown(0);
        if (a) {
			showAMsg = false;
        }

        //han solo the camera
		gameObject.transform.LookAt (speeder.transform);
        Vector3 relativePosition = gameObject.transform.position - speeder.transform.position;
        float initialDistance = initialRelativePosition.magnitude;
		// Casts from the speeder toward the camera, up to the starting distance. Example: with a
		// 10-unit start offset and a wall 4 units out, the camera is moved to 4 units along the
		// same direction.
		Ray r = new Ray (speeder.transform.position, relativePosition);
        RaycastHit hitInfo = new RaycastHit();
		Physics.Raycast (r, out hitInfo, initialDistance);

        // With no hit or with zooming suppressed, the camera returns to the full starting
        // distance; a Glass hit changes nothing this frame.
        if (hitInfo.collider && !suppressCameraZooming)
        {
            // Glass does not pull the camera in; a collider with no MeshRenderer has no glass, so it does.
            MeshRenderer hitRenderer = hitInfo.collider.gameObject.GetComponent<MeshRenderer>();
            if (hitRenderer == null || !hitRenderer.material.name.Contains("Glass"))
                setCameraDistance(hitInfo.distance);
		} else {
			setCameraDistance (initialRelativePosition.magnitude);
		}
        bool start = Input.GetButtonDown("Start") || Input.GetKeyDown(KeyCode.Escape);
        if (start) {
            startOutOfLevel();
            return;
        }
    }

    /// <summary>
    /// From hubhub or mainMenu it goes to mainMenu, from any other hub to hubhub, and from a level
    /// to the hub saved by ball.Start. Deleting mapX makes the next hub start at its default ball
    /// position.
    /// </summary>
    void startOutOfLevel()
    {
        menu = false;
        ball.playing = true;
        if (Application.loadedLevelName.Contains("hubhub") || Application.loadedLevelName.Contains("mainMenu"))
        {
            PlayerPrefs.DeleteKey("mapX");
            Application.LoadLevel("mainMenu");
            
        }
        else if (Application.loadedLevelName.Contains("hub"))
        {
            PlayerPrefs.DeleteKey("mapX");
            Application.LoadLevel("hubhub");
        }
        else {
            Application.LoadLevel(PlayerPrefs.GetString("hub"));
        }
    }

    Vector3 getCameraLocalPosition() {
        return gameObject.transform.position - speeder.transform.position;
    }

    /// <summary>
    /// Keeps the current direction from speeder and changes only the distance; it runs after
    /// LookAt, so the aim stays on the speeder.
    /// </summary>
    void setCameraDistance(float distance) {
        Vector3 direction = (gameObject.transform.position - speeder.transform.position).normalized;
        gameObject.transform.position = speeder.transform.position + direction * distance;
    }
}
