// Starts the game: registers the levels and plays through them, doing the engine's part (frames,
// keys, the physics messages) and printing what each step leaves behind.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Levels.Register();
Application.LoadLevel("mainMenu");
Host.Frame();
Show("start");

Host.Press(KeyCode.Space);
Host.Frame();
Host.Release(KeyCode.Space);
Host.Frame();
Show("any key");

foreach (float z in new[] { 15f, 25f, 35f, 60f }) {
	Ball().transform.position = new Vector3(0, 1, z);
	Host.Frame();
}
Show("ball rolled to z 60");

GameObject.Find("getBall").SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
Host.Frame();
Show("ball enters the pickup");

GameObject.Find("goal").SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
RunUntil("hubhub");
Show("ball enters the goal");

Host.Press(KeyCode.W);
Host.Frames(30);
Host.Release(KeyCode.W);
Show("W held for 30 frames");

GameObject.Find("portal to basic1").SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
RunUntil("basic1");
Show("ball enters the portal");

GameObject.Find("goal").SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
RunUntil("hubhub");
Show("ball enters basic1's goal");
Console.WriteLine("  portal at " + V(GameObject.Find("portal to basic1").transform.position)
	+ ", siren material " + GameObject.Find("siren").GetComponent<MeshRenderer>().material.name);

Host.Press(KeyCode.Escape);
Host.Frames(2);
Host.Release(KeyCode.Escape);
Show("Esc");

static GameObject Ball() => GameObject.Find("ball");

static void RunUntil(string level) {
	for (int i = 0; i < 900 && Application.loadedLevelName != level; i++) Host.Frame();
	Host.Frame();
}

static void Show(string step) {
	Console.WriteLine("== " + step + ": level " + Application.loadedLevelName);
	foreach (string line in Host.gui) Console.WriteLine("  GUI: " + line);
	foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>()) Console.WriteLine("  Text " + t.name + ": " + t.text);
	GameObject b = Ball();
	if (b) Console.WriteLine("  ball at " + V(b.transform.position) + ", velocity " + V(b.GetComponent<Rigidbody>().velocity));
	Console.WriteLine("  gems " + PlayerPrefs.GetInt("gems") + ", hasBall " + PlayerPrefs.GetInt("hasBall")
		+ ", hub " + PlayerPrefs.GetString("hub") + ", mapX " + (PlayerPrefs.HasKey("mapX") ? PlayerPrefs.GetFloat("mapX").ToString() : "none"));
}

static string V(Vector3 v) => $"({v.x:0.00}, {v.y:0.00}, {v.z:0.00})";
