using System;
using System.IO;
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time and each starts from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest {
	protected EngineTest() {
		Host.Reset();
		SteamHost.Reset();
		ball.playing = ball.justCamera = ball.trigger1 = camera.fly = false;
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		Levels.Register();
	}

	protected static GameObject Ball => GameObject.Find("ball");
	protected static string Level => Application.loadedLevelName;

	/// <summary>Registers a level, loads it and runs its first frame.</summary>
	protected static void Play(string name, Action build = null) {
		if (build != null) Host.AddLevel(name, build);
		Application.LoadLevel(name);
		Host.Frame();
	}

	/// <summary>Presses the inputs for one frame.</summary>
	protected static void Tap(params object[] inputs) {
		Host.Press(inputs);
		Host.Frame();
		Host.Release(inputs);
	}

	/// <summary>What the physics engine sends when other enters the trigger.</summary>
	protected static void Enter(Component trigger, GameObject other = null) =>
		trigger.gameObject.SendMessage("OnTriggerEnter", (other ?? Ball).GetComponent<Collider>());

	protected static void RunUntil(string level, int frames = 700) {
		for (int i = 0; i < frames && Level != level; i++) Host.Frame();
	}

	/// <summary>A wall between the follow camera and the speeder, 3.5 units behind the speeder.</summary>
	protected static GameObject Wall(string material) {
		GameObject wall = Levels.Obj("wall", 0, 2.5f, -4);
		wall.transform.localScale = new Vector3(10, 10, 1);
		wall.AddComponent<BoxCollider>();
		wall.AddComponent<MeshRenderer>().material = new Material { name = material };
		return wall;
	}

	protected static float CameraDistance =>
		Vector3.Distance(GameObject.Find("camera").transform.position, GameObject.Find("speeder").transform.position);

	protected static bool Drawn(string text) => Host.gui.Any(l => l.Contains(text));
}
