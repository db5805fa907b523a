using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of shared/jobs.md, through the real scripts on the stand-in.</summary>
public class JobTests : EngineTest {
	[Fact]
	public void J1_any_key_on_the_title_starts_the_intro() {
		Play("mainMenu");
		Assert.True(Drawn("Press Any Key"));
		Tap(KeyCode.Space);
		Host.Frame();
		Assert.Equal("intro", Level);
	}

	[Fact]
	public void J2_intro_hints_grow_with_z_until_the_ball_is_had() {
		PlayerPrefs.SetInt("hasBall", 1);
		Play("intro");
		Assert.False(PlayerPrefs.HasKey("hasBall"));
		Assert.True(Drawn("Left stick to go"));
		Assert.False(Drawn("Right stick for camera"));
		Ball.transform.position = new Vector3(0, 1, 56);
		Host.Frame();
		Assert.True(Drawn("Right stick for camera") && Drawn("to reset level") && Drawn("START to exit") && Drawn("Get the ball"));
		PlayerPrefs.SetInt("hasBall", 1);
		Host.Frame();
		Assert.False(Drawn("Left stick to go"));
	}

	[Fact]
	public void J3_W_pushes_the_ball_away_from_the_camera_and_the_speeder_follows() {
		Play("basic1");
		ball b = Ball.GetComponent<ball>();
		Host.Press(KeyCode.W);
		Host.Frame();
		Vector3 v = Ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.z > 0.1f && Mathf.Abs(v.x) < 1e-4f);
		Assert.True(b.moveParticlesUp.GetComponent<ParticleSystem>().enableEmission);
		Ball.transform.position = new Vector3(3, 1, 7);
		Host.Frame();
		Assert.Equal(7, b.fSpeeder.transform.position.z, 3);
	}

	[Fact]
	public void J4_mouse_turns_the_speeder_and_the_wheel_saves_camSpeed() {
		Play("basic1");
		Host.SetAxis("Mouse X", 100);
		Host.Frame();
		Assert.Equal(125f / 60, GameObject.Find("speeder").transform.eulerAngles.y, 2);
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse Wheel", 1);
		Host.Frame();
		Assert.Equal(125 + 500f / 60, PlayerPrefs.GetFloat("camSpeed"), 2);
	}

	[Fact]
	public void J5_a_wall_pulls_the_camera_in_and_clear_view_lets_it_out() {
		Play("basic1");
		GameObject cam = GameObject.Find("camera"), speeder = GameObject.Find("speeder");
		Assert.Equal(speeder.transform, cam.transform.parent);
		float normal = Vector3.Distance(cam.transform.position, speeder.transform.position);
		GameObject wall = Levels.Obj("wall", 0, 2.5f, -4);
		wall.transform.localScale = new Vector3(10, 10, 1);
		wall.AddComponent<BoxCollider>();
		wall.AddComponent<MeshRenderer>();
		Host.Frame();
		Assert.Equal(3.5f / 8 * normal, Vector3.Distance(cam.transform.position, speeder.transform.position), 2);
		Object.Destroy(wall);
		Host.Frames(2);
		Assert.Equal(normal, Vector3.Distance(cam.transform.position, speeder.transform.position), 2);
	}

	[Fact]
	public void J6_Esc_leaves_a_level_for_the_saved_hub() {
		PlayerPrefs.SetString("hub", "hubhub");
		Play("basic1");
		Tap(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("hubhub", Level);
	}

	[Fact]
	public void J7_the_room_camera_orbits_then_hands_over_to_the_game_camera() {
		Play("room", () => {
			Levels.Ball();
			GameObject room = Levels.Obj("roomCam", 0, 5, -10);
			pointAtAndRotate p = room.AddComponent<pointAtAndRotate>();
			p.lookAt = GameObject.Find("ball");
			p.nextCam = GameObject.Find("camera").GetComponent<camera>();
			p.nextCam.camRoom = room.AddComponent<Camera>();
		});
		Transform room = GameObject.Find("roomCam").transform;
		Assert.False(ball.playing);
		Vector3 before = room.position - Ball.transform.position;
		Host.Frames(60);
		Vector3 after = room.position - Ball.transform.position;
		Assert.Equal(20, System.Math.Acos((before.x * after.x + before.z * after.z) / (before.x * before.x + before.z * before.z)) * 180 / System.Math.PI, 0);
		Host.Press("A");
		Host.Frames(70);
		Assert.True(GameObject.Find("camera").GetComponent<Camera>().enabled);
		Assert.False(room.GetComponent<Camera>().enabled);
		Assert.True(ball.playing);
	}

	[Fact]
	public void J8_R_puts_every_object_back_as_it_started() {
		Play("basic2", () => {
			Levels.Ball();
			Levels.Obj("crate", 5, 1, 5).AddComponent<Rigidbody>();
		});
		Host.Frame();
		Transform crate = GameObject.Find("crate").transform;
		crate.position = new Vector3(9, 9, 9);
		crate.localScale = new Vector3(2, 2, 2);
		crate.Rotate(new Vector3(0, 45, 0));
		crate.GetComponent<Rigidbody>().velocity = new Vector3(1, 2, 3);
		Ball.GetComponent<Rigidbody>().useGravity = false;
		Tap(KeyCode.R);
		Assert.Equal(5, crate.position.x);
		Assert.Equal(1, crate.localScale.y);
		Assert.Equal(0, crate.eulerAngles.y, 3);
		Assert.Equal(0, crate.GetComponent<Rigidbody>().velocity.sqrMagnitude);
		Assert.True(Ball.GetComponent<Rigidbody>().useGravity);
	}
}
