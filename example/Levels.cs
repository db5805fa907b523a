// The levels, built as a scene would hold them: the stand-in's objects with the real scripts
// attached and their inspector fields set. No scene files are read.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Levels {
	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.SetParent(parent);
		return go;
	}

	/// <summary>The player rig: ball with its box, dusts, sounds and prefabs, the speeder and the camera.</summary>
	public static ball Ball(float x = 0, float y = 1, float z = 0) {
		GameObject go = Obj("ball", x, y, z);
		go.AddComponent<Rigidbody>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>();
		ball b = go.AddComponent<ball>();
		b.box = Obj("box", x, y, z, go.transform);
		b.box.AddComponent<MeshRenderer>().enabled = false;
		b.box.AddComponent<BoxCollider>().enabled = false;
		GameObject[] dusts = new GameObject[4];
		for (int i = 0; i < 4; i++) (dusts[i] = Obj("dust" + i, x, y, z)).AddComponent<ParticleSystem>();
		b.moveParticlesUp = dusts[0]; b.moveParticlesDown = dusts[1]; b.moveParticlesLeft = dusts[2]; b.moveParticlesRight = dusts[3];
		b.impact = Obj("impact", parent: go.transform).AddComponent<AudioSource>();
		b.bigImpact = Obj("bigImpact", parent: go.transform).AddComponent<AudioSource>();
		// The speeder turns with the camera; its flat child gives the ball a level forward.
		GameObject speeder = Obj("speeder", x, y, z);
		speeder.AddComponent<speeder>();
		b.fSpeeder = Obj("flat speeder", x, y, z, speeder.transform);
		GameObject cam = Obj("camera", x, y + 3, z - 8);
		cam.AddComponent<camera>().camGame = cam.AddComponent<Camera>();

		GameObject bomb = Obj("capBomb");
		capBomb cb = bomb.AddComponent<capBomb>();
		cb.explositionSound = bomb.AddComponent<AudioSource>();
		cb.explosionObj = Obj("explosion", parent: bomb.transform);
		cb.explosionObj.AddComponent<MeshCollider>().enabled = false;
		b.capBomb = Host.MakePrefab(bomb);
		GameObject spit = Obj("spitBall");
		spit.AddComponent<Rigidbody>();
		spit.AddComponent<SphereCollider>();
		b.spitBall = Host.MakePrefab(spit);
		return b;
	}

	/// <summary>A trigger object with a renderer, a sound and one script.</summary>
	public static T Trigger<T>(string name, float x, float y, float z) where T : MonoBehaviour, new() {
		GameObject go = Obj(name, x, y, z);
		go.AddComponent<BoxCollider>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	public static T Label<T>(string name) where T : MonoBehaviour, new() {
		GameObject go = Obj(name);
		go.AddComponent<Text>();
		return go.AddComponent<T>();
	}

	/// <summary>mainMenu, intro, hubhub and basic1, in build order.</summary>
	public static void Register() {
		Host.AddLevel("mainMenu", () => Obj("title").AddComponent<titleScreen>());
		Host.AddLevel("intro", () => {
			Ball().gameObject.AddComponent<tutorialText>();
			Trigger<getBall>("getBall", 0, 1, 60);
			Trigger<Goal>("goal", 0, 1, 80);
		});
		Host.AddLevel("hubhub", () => {
			Ball();
			portal p = Trigger<portal>("portal to basic1", 10, 1, 20);
			p.levelDestination = "basic1";
			p.green = new Material { name = "green" };
			p.sirens = new List<GameObject> { Obj("siren", 10, 4, 20) };
			p.sirens[0].AddComponent<MeshRenderer>().material = new Material { name = "red" };
			p.preview = Obj("preview", 10, 3, 20);
			p.preview.AddComponent<SpriteRenderer>();
			Label<CompletionBanner>("banner").levels = new List<string> { "intro", "basic1" };
			Label<TextSpaceGemsOutOf>("gems").spaceGems = 20;
		});
		Host.AddLevel("basic1", () => {
			Ball();
			Trigger<Goal>("goal", 0, 1, 40);
		});
	}
}
