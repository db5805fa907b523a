/*
 * Each test seeds PlayerPrefs and loads a level with Play, sometimes building it in a Levels setup
 * callback. It then drives input through Tap, Press or SetAxis, moves time on with Host.Frame or
 * Host.Frames, and asserts on the level name, prefs, transforms and drawn GUI text. PlayerPrefs is
 * the only state that carries across several Play calls in one test, so later steps rely on what
 * earlier ones stored.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, related cases together.</summary>
public class RuleTests : EngineTest {
	[Fact]
	public void Title_goes_to_the_saved_hub_once_the_ball_is_had_and_F11_walks_every_level() {
		// With hasBall set, A on the title must land in hubhub after a frame. The later F12, F11
		// pair must clear hasBall, set noGUI and walk through the levels, leaving a preview image
		// for each.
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
		// The test allows 150 frames before intro must be the current level.
		Host.Frames(150);
		Assert.Equal("intro", Level);
		RunUntil("basic1");
		Assert.False(Drawn("Press Any Key"));
		foreach (string level in new[] { "mainMenu", "intro", "hubhub", "basic1" }) Assert.True(File.Exists(level + "_Preview.png"));
	}

	[Fact]
	public void Rolling_follows_the_speeder_yaw_and_stops_out_of_play() {
		Play("basic1");
		// Yaw 90 turns the speeder's forward to +x. W plus D then gives positive x and negative z
		// of equal size, a 45 degree diagonal.
		GameObject.Find("speeder").transform.eulerAngles = new Vector3(0, 90, 0);
		Host.Press(KeyCode.W, KeyCode.D);
		Host.Frame();
		Vector3 v = Ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.x > 0.05f && v.z < -0.05f);
		Assert.Equal(v.x, -v.z, 4);
		ball b = Ball.GetComponent<ball>();
		// Moving right must light only the right-hand particle trail.
		Assert.True(b.moveParticlesRight.GetComponent<ParticleSystem>().enableEmission && !b.moveParticlesLeft.GetComponent<ParticleSystem>().enableEmission);
		// With playing cleared, one more frame must leave velocity x unchanged.
		ball.playing = false;
		Host.Frame();
		Assert.Equal(v.x, Ball.GetComponent<Rigidbody>().velocity.x);
	}

	[Fact]
	public void Camera_pitch_stays_out_of_60_to_300_and_F9_inverts_it_and_the_wheel_stops_at_850() {
		Play("basic1");
		Transform speeder = GameObject.Find("speeder").transform;
		// Full stick for 10 frames gives 125/6, about 20.83 degrees, so one frame adds 125/60,
		// about 2.08. After 70 frames the unclamped sum would be near 146, yet pitch must stay
		// within 0 to 60.
		Host.SetAxis("Right stick Y axis", 1);
		Host.Frames(10);
		Assert.Equal(125f / 6, speeder.eulerAngles.x, 1);
		Host.Frames(60);
		Assert.InRange(speeder.eulerAngles.x, 0, 60);
		// After F9 the same input must bring pitch below 60 by more than one 125/60 step.
		Tap(KeyCode.F9);
		Assert.True(speeder.eulerAngles.x < 60 - 125f / 60);
		// 100 frames of wheel input must leave camSpeed at exactly 850.
		Host.SetAxis("Mouse Wheel", 1);
		Host.Frames(100);
		Assert.Equal(850, PlayerPrefs.GetFloat("camSpeed"));
	}

	[Fact]
	public void Follow_camera_ignores_glass_and_suppression() {
		Play("basic1");
		// This baseline distance is what every later reading is compared with, to 3 decimal
		// places.
		float normal = CameraDistance;
		GameObject wall = Wall("Glass (Instance)");
		Host.Frame();
		Assert.Equal(normal, CameraDistance, 3);
		// The glass wall leaves the distance alone until its renderer is removed. Within two
		// frames the camera must then come in by more than one unit.
		Object.Destroy(wall.GetComponent<MeshRenderer>());
		Host.Frames(2);
		Assert.True(CameraDistance < normal - 1);
		// The renderer comes back with a Rock material, so only suppressCameraZooming keeps the
		// distance at the baseline.
		wall.AddComponent<MeshRenderer>().material = new Material { name = "Rock" };
		GameObject.Find("camera").GetComponent<camera>().suppressCameraZooming = true;
		Host.Frame();
		Assert.Equal(normal, CameraDistance, 3);
	}

	[Fact]
	public void Camera_GUI_help_title_noGUI_pause_and_fly() {
		PlayerPrefs.SetInt("hasCube", 1);
		// hard3 gets a ball and a room camera assigned to camRoom. With hasCube set, the start
		// hint must show the cube prompt but not the bomb one.
		Play("hard3", () => {
			Levels.Ball();
			GameObject.Find("camera").GetComponent<camera>().camRoom = Levels.Obj("roomCam").AddComponent<Camera>();
		});
		Assert.False(ball.playing);
		Assert.True(Drawn("to start") && Drawn("to cube") && !Drawn("to bomb"));
		Assert.True(Drawn("HX - 3"));
		Tap("A");
		Assert.False(Drawn("to start"));
		// L must empty the GUI list after a frame. After K and 300 frames the HX - 3 title must be
		// gone.
		Tap(KeyCode.L);
		Host.Frame();
		Assert.Empty(Host.gui);
		Tap(KeyCode.K);
		Host.Frames(300);
		Assert.False(Drawn("HX - 3"));
		PlayerPrefs.SetInt("gems", 4);
		camera c = GameObject.Find("camera").GetComponent<camera>();
		// Opening the menu must set timeScale to 0 and show the gem count stored just before.
		c.menu = true;
		Host.Frames(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drawn("SpaceGems: 4"));
		c.menu = false;
		// In fly mode, holding W for 60 frames must move the camera about one unit, checked to 1
		// decimal place.
		camera.fly = true;
		Host.Frame();
		Vector3 before = c.transform.position;
		Host.Press(KeyCode.W);
		Host.Frames(60);
		Assert.Equal(1, Vector3.Distance(before, c.transform.position), 1);
	}

	[Fact]
	public void Leaving_a_hub_goes_to_hubhub_without_mapX_and_hubhub_goes_to_the_menu() {
		// mapX is set beforehand so the test can see Escape delete it on the way to hubhub.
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
		// The crate becomes a child of the ball, one unit along local x. After the zone puts the
		// ball at height 1, the crate must keep that parent and offset.
		crate.SetParent(ballT);
		crate.localPosition = new Vector3(1, 0, 0);
		ballT.position = new Vector3(0, 5, 0);
		Enter(GameObject.Find("zone").transform);
		Assert.Equal(1, ballT.position.y);
		Assert.Equal(ballT, crate.parent);
		Assert.Equal(1, crate.localPosition.x);
		// Only the pit has disposeOfMapX, so mapX is written again just before entering it.
		PlayerPrefs.SetFloat("mapX", 1);
		Enter(GameObject.Find("pit").transform);
		Assert.False(PlayerPrefs.HasKey("mapX"));
		Play("hub2", () => Levels.Ball());
		// In a hub with play stopped, R must not move the ball at once. The ball reaches height 1
		// only on the next frame.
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
		// Without hasCube and hasBomb, Y and B must leave the ball visible and create no bomb
		// clone.
		Tap("Y", "B");
		Assert.True(Ball.GetComponent<MeshRenderer>().enabled);
		Assert.Null(GameObject.Find("capBomb(Clone)"));
		PlayerPrefs.SetInt("hasCube", 1);
		PlayerPrefs.SetInt("hasBomb", 1);
		PlayerPrefs.SetInt("mutate", 1);
		Tap("Y", "B");
		Assert.False(Ball.GetComponent<MeshRenderer>().enabled);
		// With mutate on, one B press must produce three capBomb clones, counted by name.
		Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType(typeof(capBomb)), o => o.name == "capBomb(Clone)").Length);
		// justCamera must make the ball visible again after Y hid it.
		ball.justCamera = true;
		Host.Frame();
		Assert.True(Ball.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void Room_camera_stops_orbiting_once_turned_and_without_lookAt_faces_the_main_camera_upside_down() {
		Play("room", () => {
			Levels.Ball();
			// The room camera gets a lookAt target and the billboard gets none. The billboard must
			// face the main camera, within 0.001, with its up vector pointing down.
			pointAtAndRotate p = Levels.Obj("roomCam", 0, 5, -10).AddComponent<pointAtAndRotate>();
			p.lookAt = GameObject.Find("ball");
			Levels.Obj("billboard", 5, 1, 0).AddComponent<pointAtAndRotate>();
		});
		Transform room = GameObject.Find("roomCam").transform, board = GameObject.Find("billboard").transform;
		Assert.True(board.rotation * new Vector3(0, 1, 0) is { y: < 0 });
		Assert.True((board.forward - (GameObject.Find("camera").transform.position - board.position).normalized).magnitude < 1e-3f);
		// One frame of stick input turns the room camera. Over 30 idle frames after that, its
		// position must not change to 4 places.
		Host.SetAxis("Right stick X axis", 1);
		Host.Frame();
		Host.SetAxis("Right stick X axis", 0);
		Vector3 turned = room.position;
		Host.Frames(30);
		Assert.Equal(0, Vector3.Distance(turned, room.position), 4);
	}

	[Fact]
	public void Goals_pay_a_gem_once_skip_on_F9_F10_F11_roll_credits_and_wait_for_the_ball_in_intro() {
		PlayerPrefs.SetString("hub", "hubhub");
		// basic1 starts at 3. Then F9, F10, F11 must skip to the saved hub, pay no gem and set
		// basic1 to 1.
		PlayerPrefs.SetInt("basic1", 3);
		Play("basic1");
		Tap(KeyCode.F9, KeyCode.F10, KeyCode.F11);
		Host.Frame();
		Assert.Equal("hubhub", Level);
		Assert.Equal(0, PlayerPrefs.GetInt("gems"));
		Assert.Equal(1, PlayerPrefs.GetInt("basic1"));
		// credits is registered as an empty level. The test then checks that the goal with credits
		// set is still in end after 98 frames and in credits by 102.
		Host.AddLevel("credits", () => { });
		Play("end", () => { Levels.Ball(); Levels.Trigger<Goal>("goal", 0, 0, 9).credits = true; });
		Enter(GameObject.Find("goal").transform);
		Host.Frames(98, 1);
		Assert.Equal("end", Level);
		Host.Frames(4, 1);
		Assert.Equal("credits", Level);
		// In intro the goal must not change level within 90 frames, and the ball collider must
		// stay enabled.
		Play("intro");
		Enter(GameObject.Find("goal").transform);
		Host.Frames(90);
		Assert.Equal("intro", Level);
		Assert.True(Ball.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void Portal_ignores_other_objects_and_keeps_its_sirens_and_preview_until_earned() {
		Play("hubhub");
		GameObject crate = Levels.Obj("crate");
		crate.AddComponent<BoxCollider>();
		// A crate that is not the ball enters the portal and must not load basic1. The siren must
		// stay red and the preview must stay without a sprite.
		Enter(GameObject.Find("portal to basic1").transform, crate);
		Host.Frames(60);
		Assert.Equal("hubhub", Level);
		Assert.Equal("red", GameObject.Find("siren").GetComponent<MeshRenderer>().material.name);
		Assert.Null(GameObject.Find("preview").GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void Teleport_without_a_full_landing_spot_clears_mapX_and_UpForce_follows_its_mapX_rule() {
		// mapX is 2 on entry, so only the UpForce with onlyIfMapXSet may move. It must reach a
		// vertical velocity of 2, while the default one stays at 0.
		PlayerPrefs.SetFloat("mapX", 2);
		Play("jump", () => {
			Levels.Ball();
			Levels.Trigger<Teleport>("teleport", 0, 0, 0).target = "basic1";
			Levels.Trigger<UpForce>("unsetOnly", 0, 0, 0).gameObject.AddComponent<Rigidbody>();
			UpForce setOnly = Levels.Trigger<UpForce>("setOnly", 0, 0, 0);
			setOnly.gameObject.AddComponent<Rigidbody>();
			setOnly.onlyIfMapXSet = true;
			setOnly.onlyIfMapXUnset = false;
		});
		Assert.Equal(0, GameObject.Find("unsetOnly").GetComponent<Rigidbody>().velocity.y);
		Assert.Equal(2, GameObject.Find("setOnly").GetComponent<Rigidbody>().velocity.y, 4);
		Enter(GameObject.Find("teleport").transform);
		// Entering the teleport must remove mapX.
		Assert.False(PlayerPrefs.HasKey("mapX"));
	}

	[Fact]
	public void Pickups_only_take_the_ball_once_and_wipe_and_quit_triggers_destroy_anything_else() {
		PlayerPrefs.SetInt("hasBomb", 0);
		Play("shop", () => {
			Levels.Ball();
			Levels.Trigger<getBomb>("getBomb", 0, 0, 0);
			Levels.Trigger<getBall>("getBall", 0, 0, 0);
			Levels.Trigger<DeleteSave>("wipe", 0, 0, 0);
			Levels.Trigger<exitGame>("exit", 0, 0, 0);
		});
		Enter(GameObject.Find("getBomb").transform);
		Enter(GameObject.Find("getBall").transform, GameObject.Find("box"));
		Host.Frame();
		// After both pickups are entered, hasBomb must still be 0 and hasBall unset. No pickup
		// sound and no bomb hint may appear.
		Assert.Equal(0, PlayerPrefs.GetInt("hasBomb"));
		Assert.False(PlayerPrefs.HasKey("hasBall"));
		Assert.False(GameObject.Find("getBomb").GetComponent<AudioSource>().isPlaying || Drawn("to bomb"));
		GameObject a = Levels.Obj("a"), b = Levels.Obj("b");
		a.AddComponent<BoxCollider>();
		b.AddComponent<BoxCollider>();
		// Plain colliders a and b enter the wipe and exit triggers and must be destroyed, so both
		// test false. The game must not quit or leave shop.
		Enter(GameObject.Find("wipe").transform, a);
		Enter(GameObject.Find("exit").transform, b);
		Host.Frame();
		Assert.False(a || b || Host.quit);
		Assert.Equal("shop", Level);
	}

	[Fact]
	public void Banner_counts_blank_for_blank1_and_gravity_flips_back_on_a_second_pass() {
		PlayerPrefs.SetInt("blank", 1);
		PlayerPrefs.SetInt("blank1", 1);
		Play("hall", () => {
			Levels.Ball();
			// With blank and blank1 both at 1, a banner listing only blank1 must read 2 / 20.
			Levels.Label<CompletionBanner>("banner").levels = new System.Collections.Generic.List<string> { "blank1" };
			Levels.Trigger<changeGravity>("flip", 0, 0, 0);
		});
		Assert.Equal("2 / 20", GameObject.Find("banner").GetComponent<UnityEngine.UI.Text>().text);
		// Two ball passes leave gravity on. With the cube, a box pass turns gravity off and plays
		// the sound, and a second box pass turns it back on.
		Enter(GameObject.Find("flip").transform);
		Enter(GameObject.Find("flip").transform);
		Assert.True(Ball.GetComponent<Rigidbody>().useGravity);
		PlayerPrefs.SetInt("hasCube", 1);
		Tap("Y");
		Enter(GameObject.Find("flip").transform, GameObject.Find("box"));
		Assert.False(Ball.GetComponent<Rigidbody>().useGravity);
		Assert.True(GameObject.Find("flip").GetComponent<AudioSource>().isPlaying);
		Enter(GameObject.Find("flip").transform, GameObject.Find("box"));
		Assert.True(Ball.GetComponent<Rigidbody>().useGravity);
	}

	[Fact]
	public void Impact_force_kicks_along_z_and_intro_music_resumes_the_second_track() {
		PlayerPrefs.SetFloat("leftOffAt2", 30);
		Play("intro2", () => {
			playFromLeftOff p = Levels.Ball().gameObject.AddComponent<playFromLeftOff>();
			p.music = Levels.Obj("music").AddComponent<AudioSource>();
			p.music2 = Levels.Obj("music2").AddComponent<AudioSource>();
			Levels.Trigger<impactNoise>("crate", 0, 0, 0).impactForce = true;
			GameObject.Find("crate").AddComponent<Rigidbody>();
		});
		Host.Frames(30);
		// After 30 frames the crate gets a collision message and must be given a z velocity of
		// exactly 5.
		GameObject.Find("crate").SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal(5, GameObject.Find("crate").GetComponent<Rigidbody>().velocity.z);
		// music must be stopped, and leftOffAt2 must have gone from 30 to 30.5 over the 30 frames.
		Assert.False(GameObject.Find("music").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(30.5f, PlayerPrefs.GetFloat("leftOffAt2"), 2);
	}

	[Fact]
	public void Mutate_needs_a_first_win_the_ball_shrinks_back_from_2_and_cheats_toggle() {
		PlayerPrefs.SetInt("won", 1);
		PlayerPrefs.SetInt("mutate", 0);
		Play("basic1");
		// With won set but mutate at 0, M must leave the level unchanged.
		Tap(KeyCode.M);
		Host.Frame();
		Assert.Equal("basic1", Level);
		PlayerPrefs.SetInt("mutate", 1);
		// 330 frames with mutate on must bring the ball scale to 1.9, to 3 places.
		Host.Frames(30 * 11);
		Assert.Equal(1.9f, Ball.transform.localScale.x, 3);
		// H grants nothing before cheats. F10, F11, F12 turns cheats on, after which F1 sets gems
		// to -1 and H grants both bomb and cube.
		Tap(KeyCode.H);
		Assert.Equal(0, PlayerPrefs.GetInt("hasBomb"));
		Tap(KeyCode.F10, KeyCode.F11, KeyCode.F12);
		Assert.Equal(1, PlayerPrefs.GetInt("cheats"));
		Tap(KeyCode.F1);
		Assert.Equal(-1, PlayerPrefs.GetInt("gems"));
		Tap(KeyCode.H);
		Assert.Equal(1, PlayerPrefs.GetInt("hasBomb") * PlayerPrefs.GetInt("hasCube"));
		Host.AddLevel("Map0", () => Levels.Ball());
		Tap(KeyCode.F3);
		Host.Frame();
		Assert.Equal("Map0", Level);
		// The same three keys turn cheats off by deleting the key. F2 in a fresh basic1 with
		// cheats set must move gems from -1 to 0.
		Tap(KeyCode.F10, KeyCode.F11, KeyCode.F12);
		Assert.False(PlayerPrefs.HasKey("cheats"));
		PlayerPrefs.SetInt("cheats", 1);
		Play("basic1");
		Tap(KeyCode.F2);
		Assert.Equal(0, PlayerPrefs.GetInt("gems"));
	}

	[Fact]
	public void Final_goal_with_noGUI_draws_no_credits_and_sets_no_win() {
		// noGUI is set, and the final trigger serves as its own goal and platform. Entering it
		// must draw no M. Mode text and leave won unset.
		PlayerPrefs.SetInt("noGUI", 1);
		Play("sat1", () => {
			Levels.Ball();
			SaturnTransition s = Levels.Trigger<SaturnTransition>("final", 0, 0, 0);
			s.saturn = Levels.Obj("saturn");
			s.saturn.AddComponent<AudioSource>();
			s.goal = s.plat = s.gameObject;
		});
		Enter(GameObject.Find("final").transform);
		Host.Frame();
		Assert.False(Drawn("M. Mode"));
		Assert.False(PlayerPrefs.HasKey("won"));
	}
}
