using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, related cases together.</summary>
public class RuleTests : EngineTest {
	[Fact]
	public void Title_goes_to_the_saved_hub_once_the_ball_is_had_and_F11_walks_every_level() {
		PlayerPrefs.SetInt("hasBall", 1);
		Play("mainMenu");
		Tap("A");
		Host.Frame();
		Assert.Equal("hubhub", Level);
		PlayerPrefs.SetString("hub", "basic1");
		Play("mainMenu");
		Tap(KeyCode.F12, KeyCode.F11);
		Assert.False(PlayerPrefs.HasKey("hasBall"));
		Assert.Equal(1, PlayerPrefs.GetInt("noGUI"));
		Host.Frames(105);
		Assert.False(Drawn("Press Any Key"));
		foreach (string level in new[] { "mainMenu", "intro", "hubhub", "basic1" }) Assert.True(File.Exists(level + "_Preview.png"));
	}

	[Fact]
	public void Rolling_follows_the_speeder_yaw_and_stops_out_of_play() {
		Play("basic1");
		GameObject.Find("speeder").transform.eulerAngles = new Vector3(0, 90, 0);
		Host.Press(KeyCode.W, KeyCode.D);
		Host.Frame();
		Vector3 v = Ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.x > 0.05f && v.z < -0.05f);
		Assert.Equal(v.x, -v.z, 4);
		ball b = Ball.GetComponent<ball>();
		Assert.True(b.moveParticlesRight.GetComponent<ParticleSystem>().enableEmission && !b.moveParticlesLeft.GetComponent<ParticleSystem>().enableEmission);
		ball.playing = false;
		Host.Frame();
		Assert.Equal(v.x, Ball.GetComponent<Rigidbody>().velocity.x);
	}

	[Fact]
	public void Camera_pitch_stays_out_of_60_to_300_and_F9_inverts_it_and_the_wheel_stops_at_850() {
		Play("basic1");
		Transform speeder = GameObject.Find("speeder").transform;
		Host.SetAxis("Right stick Y axis", 1);
		Host.Frames(10);
		Assert.Equal(125f / 6, speeder.eulerAngles.x, 1);
		Host.Frames(60);
		Assert.InRange(speeder.eulerAngles.x, 0, 60);
		Tap(KeyCode.F9);
		Assert.True(speeder.eulerAngles.x < 60 - 125f / 60);
		Host.SetAxis("Mouse Wheel", 1);
		Host.Frames(100);
		Assert.Equal(850, PlayerPrefs.GetFloat("camSpeed"));
	}

	[Fact]
	public void Follow_camera_ignores_glass_and_suppression() {
		Play("basic1");
		GameObject cam = GameObject.Find("camera"), speeder = GameObject.Find("speeder");
		float normal = Vector3.Distance(cam.transform.position, speeder.transform.position);
		GameObject wall = Levels.Obj("wall", 0, 2.5f, -4);
		wall.transform.localScale = new Vector3(10, 10, 1);
		wall.AddComponent<BoxCollider>();
		wall.AddComponent<MeshRenderer>().material = new Material { name = "Glass (Instance)" };
		Host.Frame();
		Assert.Equal(normal, Vector3.Distance(cam.transform.position, speeder.transform.position), 3);
		wall.GetComponent<MeshRenderer>().material.name = "Rock";
		cam.GetComponent<camera>().suppressCameraZooming = true;
		Host.Frame();
		Assert.Equal(normal, Vector3.Distance(cam.transform.position, speeder.transform.position), 3);
	}

	[Fact]
	public void Camera_GUI_help_title_noGUI_pause_and_fly() {
		PlayerPrefs.SetInt("hasCube", 1);
		Play("hard3", () => {
			Levels.Ball();
			GameObject.Find("camera").GetComponent<camera>().camRoom = Levels.Obj("roomCam").AddComponent<Camera>();
		});
		Assert.False(ball.playing);
		Assert.True(Drawn("to start") && Drawn("to cube") && !Drawn("to bomb"));
		Assert.True(Drawn("HX - 3"));
		Tap("A");
		Assert.False(Drawn("to start"));
		Tap(KeyCode.L);
		Host.Frame();
		Assert.Empty(Host.gui);
		Tap(KeyCode.K);
		Host.Frames(300);
		Assert.False(Drawn("HX - 3"));
		PlayerPrefs.SetInt("gems", 4);
		camera c = GameObject.Find("camera").GetComponent<camera>();
		c.menu = true;
		Host.Frames(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drawn("SpaceGems: 4"));
		c.menu = false;
		camera.fly = true;
		Host.Frame();
		Vector3 before = c.transform.position;
		Host.Press(KeyCode.W);
		Host.Frames(60);
		Assert.Equal(1, Vector3.Distance(before, c.transform.position), 1);
	}

	[Fact]
	public void Leaving_a_hub_goes_to_hubhub_without_mapX_and_hubhub_goes_to_the_menu() {
		PlayerPrefs.SetFloat("mapX", 4);
		Play("hub2", () => Levels.Ball());
		Tap(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("hubhub", Level);
		Assert.False(PlayerPrefs.HasKey("mapX"));
		Tap("Start");
		Host.Frame();
		Assert.Equal("mainMenu", Level);
	}

	[Fact]
	public void Reset_leaves_adopted_objects_and_reloads_hubs_and_reset_zones_do_the_same() {
		Play("basic2", () => {
			Levels.Ball();
			Levels.Obj("crate", 5, 1, 5);
			Levels.Trigger<ResetZone>("zone", 0, -20, 0);
			Levels.Trigger<ResetZone>("pit", 0, -20, 0).disposeOfMapX = true;
		});
		Transform crate = GameObject.Find("crate").transform, ballT = Ball.transform;
		crate.SetParent(ballT);
		crate.localPosition = new Vector3(1, 0, 0);
		ballT.position = new Vector3(0, 5, 0);
		Enter(GameObject.Find("zone").transform);
		Assert.Equal(1, ballT.position.y);
		Assert.Equal(ballT, crate.parent);
		Assert.Equal(1, crate.localPosition.x);
		PlayerPrefs.SetFloat("mapX", 1);
		Enter(GameObject.Find("pit").transform);
		Assert.False(PlayerPrefs.HasKey("mapX"));
		Play("hub2", () => Levels.Ball());
		ball.playing = false;
		Ball.transform.position = new Vector3(0, 9, 0);
		Tap(KeyCode.R);
		Assert.Equal(9, Ball.transform.position.y);
		Host.Frame();
		Assert.Equal(1, Ball.transform.position.y);
	}

	[Fact]
	public void Cube_and_bomb_need_their_keys_justCamera_keeps_the_ball_and_mutate_drops_three() {
		Play("basic1");
		Tap("Y", "B");
		Assert.True(Ball.GetComponent<MeshRenderer>().enabled);
		Assert.Null(GameObject.Find("capBomb(Clone)"));
		PlayerPrefs.SetInt("hasCube", 1);
		PlayerPrefs.SetInt("hasBomb", 1);
		PlayerPrefs.SetInt("mutate", 1);
		Tap("Y", "B");
		Assert.False(Ball.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType(typeof(capBomb)), o => o.name == "capBomb(Clone)").Length);
		ball.justCamera = true;
		Host.Frame();
		Assert.True(Ball.GetComponent<MeshRenderer>().enabled);
	}
}
