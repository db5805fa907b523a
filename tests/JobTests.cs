/*
 * Drives the game's scripts through whole scenes, one test per job. Each test seeds save keys in
 * PlayerPrefs, then loads a level with Play, optionally building it in a lambda registered for
 * that name. It feeds input with Tap, Press, SetAxis, Enter or direct SendMessage calls, steps
 * frames through Host, and asserts on scene objects, saved keys, drawn GUI text or the loaded
 * level name. The base constructor resets the engine, Steam, the static ball and camera flags, and
 * the working directory before every test. Frame counts are therefore exact timing expectations,
 * counted from a fresh start.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job the scripts offer, through the real scripts on the stand-in.</summary>
public class JobTests : EngineTest {
	/// <summary>
	/// The title screen must show its prompt on the first frame, and any key must leave it.
	/// </summary>
	[Fact]
	public void Any_key_on_the_title_starts_the_intro() {
		Play("mainMenu");
		Assert.True(Drawn("Press Any Key"));
		Tap(KeyCode.Space);
		// Level is read only after one more frame follows the tapped frame, so the load started by
		// the key press has run by then.
		Host.Frame();
		Assert.Equal("intro", Level);
	}

	/// <summary>
	/// The intro clears hasBall on load, shows more hints once the ball passes a z threshold, and
	/// drops the first hint once hasBall is set again.
	/// </summary>
	[Fact]
	public void Intro_hints_grow_with_z_until_the_ball_is_had() {
		PlayerPrefs.SetInt("hasBall", 1);
		Play("intro");
		// The key was set just before loading, so its absence proves the intro removes it on its
		// first frame.
		Assert.False(PlayerPrefs.HasKey("hasBall"));
		Assert.True(Drawn("Left stick to go"));
		Assert.False(Drawn("Right stick for camera"));
		// z 56 lies past the point where the extra hints appear, and nothing else moves the ball
		// before the next frame.
		Ball.transform.position = new Vector3(0, 1, 56);
		Host.Frame();
		Assert.True(Drawn("Right stick for camera") && Drawn("to reset level") && Drawn("START to exit") && Drawn("Get the ball"));
		PlayerPrefs.SetInt("hasBall", 1);
		Host.Frame();
		Assert.False(Drawn("Left stick to go"));
	}

	/// <summary>
	/// With the camera behind the ball along z, W must push along +z only, with x staying under
	/// 1e-4.
	/// </summary>
	[Fact]
	public void W_pushes_the_ball_away_from_the_camera_and_the_speeder_follows() {
		Play("basic1");
		ball b = Ball.GetComponent<ball>();
		Host.Press(KeyCode.W);
		Host.Frame();
		Vector3 v = Ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.z > 0.1f && Mathf.Abs(v.x) < 1e-4f);
		Assert.True(b.moveParticlesUp.GetComponent<ParticleSystem>().enableEmission);
		// The speeder must track the ball's z within one frame, so z 7 is expected to three
		// decimals.
		Ball.transform.position = new Vector3(3, 1, 7);
		Host.Frame();
		Assert.Equal(7, GameObject.Find("speeder").transform.position.z, 3);
	}

	/// <summary>
	/// One frame of Mouse X 100 must yaw the speeder by 125/60, about 2.08 degrees. The wheel then
	/// stores camSpeed as 125 + 500/60, about 133.33, both checked to two decimals.
	/// </summary>
	[Fact]
	public void Mouse_turns_the_speeder_and_the_wheel_saves_camSpeed() {
		Play("basic1");
		Host.SetAxis("Mouse X", 100);
		Host.Frame();
		Assert.Equal(125f / 60, GameObject.Find("speeder").transform.eulerAngles.y, 2);
		// Mouse X is zeroed first, so the second frame tests the wheel alone.
		Host.SetAxis("Mouse X", 0);
		Host.SetAxis("Mouse Wheel", 1);
		Host.Frame();
		Assert.Equal(125 + 500f / 60, PlayerPrefs.GetFloat("camSpeed"), 2);
	}

	/// <summary>
	/// The camera must be a child of the speeder. A blocking wall pulls it in to 3.5/8, or 0.4375,
	/// of its normal distance in one frame. Two frames after the wall goes, it must be back out.
	/// </summary>
	[Fact]
	public void A_wall_pulls_the_camera_in_and_clear_view_lets_it_out() {
		Play("basic1");
		Assert.Equal(GameObject.Find("speeder").transform, GameObject.Find("camera").transform.parent);
		float normal = CameraDistance;
		// Wall gives the collider a Rock material name and sits 3.5 units behind the speeder,
		// between it and the camera.
		GameObject wall = Wall("Rock");
		Host.Frame();
		Assert.Equal(3.5f / 8 * normal, CameraDistance, 2);
		Object.Destroy(wall);
		Host.Frames(2);
		Assert.Equal(normal, CameraDistance, 2);
	}

	/// <summary>
	/// Escape must load whatever level name is saved under hub, here hubhub.
	/// </summary>
	[Fact]
	public void Esc_leaves_a_level_for_the_saved_hub() {
		PlayerPrefs.SetString("hub", "hubhub");
		Play("basic1");
		Tap(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("hubhub", Level);
	}

	/// <summary>
	/// The room camera orbits the ball before play starts. After 60 frames it must have turned 20
	/// degrees about the vertical, rounded to a whole degree. Pressing A and waiting 70 frames
	/// switches to the game camera and sets ball.playing.
	/// </summary>
	[Fact]
	public void The_room_camera_orbits_then_hands_over_to_the_game_camera() {
		Play("room", () => {
			Levels.Ball();
			GameObject room = Levels.Obj("roomCam", 0, 5, -10);
			pointAtAndRotate p = room.AddComponent<pointAtAndRotate>();
			p.lookAt = GameObject.Find("ball");
			p.nextCam = GameObject.Find("camera").GetComponent<camera>();
			// The room camera component goes on the same object that pointAtAndRotate moves, so
			// disabling it can be checked on that object.
			p.nextCam.camRoom = room.AddComponent<Camera>();
		});
		Transform room = GameObject.Find("roomCam").transform;
		Assert.False(ball.playing);
		Vector3 before = room.position - Ball.transform.position;
		Host.Frames(60);
		Vector3 after = room.position - Ball.transform.position;
		// The XZ dot product of the two offsets is divided by the squared length of the first.
		// That equals the cosine only while the orbit radius stays the same, so a drifting radius
		// also fails this check.
		Assert.Equal(20, System.Math.Acos((before.x * after.x + before.z * after.z) / (before.x * before.x + before.z * before.z)) * 180 / System.Math.PI, 0);
		Host.Press("A");
		Host.Frames(70);
		Assert.True(GameObject.Find("camera").GetComponent<Camera>().enabled);
		Assert.False(room.GetComponent<Camera>().enabled);
		Assert.True(ball.playing);
	}

	/// <summary>
	/// R must restore each object's start position, scale and rotation, zero its velocity, and turn
	/// the ball's gravity back on.
	/// </summary>
	[Fact]
	public void R_puts_every_object_back_as_it_started() {
		Play("basic2", () => {
			Levels.Ball();
			Levels.Obj("crate", 5, 1, 5).AddComponent<Rigidbody>();
		});
		// One frame is run before the changes below, so the start state is recorded from the built
		// level.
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

	/// <summary>
	/// hasCube unlocks Y, which swaps both the renderer and the collider between ball and box. A
	/// second Y swaps them back.
	/// </summary>
	[Fact]
	public void Y_swaps_ball_and_cube_once_the_cube_is_had() {
		PlayerPrefs.SetInt("hasCube", 1);
		Play("basic1");
		GameObject box = GameObject.Find("box");
		Tap("Y");
		Assert.True(box.GetComponent<MeshRenderer>().enabled && box.GetComponent<BoxCollider>().enabled);
		Assert.False(Ball.GetComponent<MeshRenderer>().enabled || Ball.GetComponent<SphereCollider>().enabled);
		Tap("Y");
		Assert.True(Ball.GetComponent<MeshRenderer>().enabled && !box.GetComponent<MeshRenderer>().enabled);
	}

	/// <summary>
	/// hasBomb unlocks B, which drops a bomb at y 0.5. At frame 146 it must still be quiet and at
	/// 152 exploding; these counts bracket the fuse from both sides. About 20 frames later the bomb
	/// must be destroyed.
	/// </summary>
	[Fact]
	public void B_drops_a_bomb_that_blows_up_after_two_and_a_half_seconds() {
		PlayerPrefs.SetInt("hasBomb", 1);
		Play("basic1");
		Tap("B");
		GameObject bomb = GameObject.Find("capBomb(Clone)");
		Assert.Equal(0.5f, bomb.transform.position.y, 4);
		GameObject boom = bomb.GetComponent<capBomb>().explosionObj;
		Host.Frames(146);
		Assert.False(bomb.GetComponent<AudioSource>().isPlaying || boom.GetComponent<MeshCollider>().enabled);
		Host.Frames(6);
		Assert.True(bomb.GetComponent<AudioSource>().isPlaying && boom.GetComponent<MeshCollider>().enabled);
		Assert.True(boom.transform.localScale.x > 1);
		Host.Frames(20);
		// UnityEngine.Object converts to false once destroyed, so this checks destruction rather
		// than a null reference.
		Assert.False(bomb);
	}

	/// <summary>
	/// A plain goal shrinks the ball to 0.9 over 60 frames, then loads the saved hub. It adds one
	/// gem and marks the level with 1. A goal with overrideTarget loads that level instead, adds no
	/// gem and writes no key for its own level.
	/// </summary>
	[Fact]
	public void A_goal_awards_a_gem_and_returns_to_the_hub_and_an_override_goes_on_with_none() {
		PlayerPrefs.SetString("hub", "hubhub");
		Play("basic1");
		Enter(GameObject.Find("goal").transform);
		Host.Frames(60);
		Assert.Equal(0.9f, Ball.transform.localScale.x, 2);
		// RunUntil stops early once the level matches, or gives up after 700 frames, and the later
		// asserts catch a timeout.
		RunUntil("hubhub");
		Assert.Equal(1, PlayerPrefs.GetInt("gems"));
		Assert.Equal(1, PlayerPrefs.GetInt("basic1"));
		Play("warp", () => { Levels.Ball(); Levels.Trigger<Goal>("goal", 0, 0, 9).overrideTarget = "basic1"; });
		Enter(GameObject.Find("goal").transform);
		RunUntil("basic1");
		Assert.Equal("basic1", Level);
		Assert.Equal(1, PlayerPrefs.GetInt("gems"));
		Assert.False(PlayerPrefs.HasKey("warp"));
	}

	/// <summary>
	/// The hub shows a preview sprite loaded from Resources. Entering a portal saves its spot as
	/// mapZ 20 and loads the portal's level. Back in the hub, the ball is placed at z 21 and x 10,
	/// and a finished level turns the siren green.
	/// </summary>
	[Fact]
	public void A_portal_saves_its_spot_and_loads_its_level_and_the_hub_returns_there() {
		Directory.CreateDirectory("Resources");
		// The path is relative, so the screenshot lands in the fresh temporary directory the base
		// constructor made current.
		Application.CaptureScreenshot("Resources/basic1_Preview.png");
		Play("hubhub");
		Assert.Equal("basic1_Preview", GameObject.Find("preview").GetComponent<SpriteRenderer>().sprite.name);
		Enter(GameObject.Find("portal to basic1").transform);
		RunUntil("basic1");
		Assert.Equal(20, PlayerPrefs.GetFloat("mapZ"));
		PlayerPrefs.SetInt("basic1", 1);
		Play("hubhub");
		Assert.Equal(21, Ball.transform.position.z);
		Assert.Equal(10, Ball.transform.position.x);
		Assert.Equal("green", GameObject.Find("siren").GetComponent<MeshRenderer>().material.name);
	}

	/// <summary>
	/// Fall, lift, up-force and level teleport triggers are checked in one built scene.
	/// </summary>
	[Fact]
	public void Teleports_falls_and_up_forces() {
		Play("pit", () => {
			Levels.Ball();
			Levels.Trigger<mapMinHeight>("faller", 0, -11, 0).sound = GameObject.Find("faller").GetComponent<AudioSource>();
			Levels.Trigger<localYTeleport>("lift", 0, 0, 0).destination = Levels.Obj("top", 0, 40, 0);
			Levels.Trigger<UpForce>("jumper", 0, 0, 0).gameObject.AddComponent<Rigidbody>();
			Teleport t = Levels.Trigger<Teleport>("teleport", 0, 0, 0);
			t.target = "basic1";
			t.arbitraryMapX = t.arbitraryMapY = t.arbitraryMapZ = 3;
		});
		// The faller starts at y -11 and must be at y 25 with its sound playing after the first
		// frame.
		Assert.Equal(25, GameObject.Find("faller").transform.position.y);
		Assert.True(GameObject.Find("faller").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(2, GameObject.Find("jumper").GetComponent<Rigidbody>().velocity.y, 4);
		Enter(GameObject.Find("lift").transform);
		Assert.Equal(40, Ball.transform.position.y);
		GameObject crate = Levels.Obj("crate");
		crate.AddComponent<BoxCollider>();
		// A non-player object entering the teleport is expected to be destroyed. Only the ball's
		// entry loads basic1 and saves the arbitrary map coordinates, as mapY 3 shows.
		Enter(GameObject.Find("teleport").transform, crate);
		Enter(GameObject.Find("teleport").transform);
		Host.Frame();
		Assert.False(crate);
		Assert.Equal("basic1", Level);
		Assert.Equal(3, PlayerPrefs.GetFloat("mapY"));
	}

	/// <summary>
	/// exitGame sets Host.quit at once, without a frame. DeleteSave needs one frame, then loads
	/// intro with gems deleted and hub written back as hubhub.
	/// </summary>
	[Fact]
	public void DeleteSave_wipes_and_restarts_and_exitGame_quits() {
		PlayerPrefs.SetInt("gems", 5);
		Play("end", () => { Levels.Ball(); Levels.Trigger<DeleteSave>("wipe", 0, 0, 0); Levels.Trigger<exitGame>("exit", 0, 0, 0); });
		Enter(GameObject.Find("exit").transform);
		Assert.True(Host.quit);
		Enter(GameObject.Find("wipe").transform);
		Host.Frame();
		Assert.Equal("intro", Level);
		Assert.False(PlayerPrefs.HasKey("gems"));
		Assert.Equal("hubhub", PlayerPrefs.GetString("hub"));
	}

	/// <summary>
	/// Each pickup sets its own key to 1, hides its renderer and plays its sound. The bomb and cube
	/// hints disappear after the frames below.
	/// </summary>
	[Fact]
	public void Pickups_give_their_power_once_and_hide() {
		Play("shop", () => {
			Levels.Ball();
			Levels.Trigger<getBall>("getBall", 0, 0, 0);
			Levels.Trigger<getBomb>("getBomb", 0, 0, 0);
			Levels.Trigger<pickupCubeMode>("getCube", 0, 0, 0);
			Levels.Trigger<GetPurple>("getPurple", 0, 0, 0);
		});
		// All four triggers are entered before a single frame, so one frame must settle every
		// pickup.
		foreach (string name in new[] { "getBall", "getBomb", "getCube", "getPurple" })
			Enter(GameObject.Find(name).transform);
		Host.Frame();
		foreach (string key in new[] { "hasBall", "hasBomb", "hasCube", "purple" }) Assert.Equal(1, PlayerPrefs.GetInt(key));
		foreach (string name in new[] { "getBall", "getBomb", "getCube", "getPurple" }) {
			Assert.False(GameObject.Find(name).GetComponent<MeshRenderer>().enabled);
			Assert.True(GameObject.Find(name).GetComponent<AudioSource>().isPlaying);
		}
		Assert.True(Drawn("to bomb (right mouse button)") && Drawn("to cube (left mouse button)"));
		Host.Frames(20, 1);
		Assert.False(Drawn("to bomb (right mouse button)") || Drawn("to cube (left mouse button)"));
	}

	/// <summary>
	/// Counters, material swaps and hide or render conditions are read when the level loads, so the
	/// hall is loaded once without progress and once with it.
	/// </summary>
	[Fact]
	public void Progress_displays_follow_the_keys_and_gems() {
		// The level is registered here once, because it is played twice below without a build
		// lambda.
		Host.AddLevel("hall", () => {
			Levels.Label<CompletionBanner>("banner").levels = new List<string> { "basic1", "basic2" };
			Levels.Label<TextSpaceGemsOutOf>("outOf").spaceGems = 20;
			greenIf g = Levels.Trigger<greenIf>("greenIf", 0, 0, 0);
			greenIfGemsCount gg = Levels.Trigger<greenIfGemsCount>("greenIfGems", 0, 0, 0);
			g.target = "basic1"; gg.target = 2;
			g.green = gg.green = new Material { name = "green" };
			HideIf h = Levels.Obj("hideIf").AddComponent<HideIf>();
			h.target = "basic1"; h.target2 = "basic2";
			Levels.Obj("hideIfOne").AddComponent<HideIfOne>().target = "basic1";
			Levels.Obj("hideIfGems").AddComponent<hideIfGemsCount>().target = 2;
			Levels.Obj("renderIf").AddComponent<renderIf>().target3 = "basic2";
			Levels.Obj("renderIfGems").AddComponent<renderIfGemsCount>().target = 2;
			Levels.Obj("renderIfList").AddComponent<renderIfList>().levels = new List<string> { "basic1", "basic2" };
		});
		string[] hidden = { "hideIf", "hideIfOne", "hideIfGems" }, shown = { "renderIf", "renderIfGems", "renderIfList" };
		Play("hall");
		// With nothing completed, the banner reads 0 / 20. After both listed levels and 2 gems, it
		// and the gem counter read 2 / 20.
		Assert.Equal("0 / 20", GameObject.Find("banner").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Default-Material", GameObject.Find("greenIf").GetComponent<MeshRenderer>().material.name);
		Assert.All(hidden, name => Assert.NotNull(GameObject.Find(name)));
		Assert.All(shown, name => Assert.Null(GameObject.Find(name)));
		// These keys take effect only through the reload on the next Play, since the displays were
		// set on the previous load.
		PlayerPrefs.SetInt("basic1", 1);
		PlayerPrefs.SetInt("basic2", 1);
		PlayerPrefs.SetInt("gems", 2);
		Play("hall");
		Assert.Equal("2 / 20", GameObject.Find("banner").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("2 / 20", GameObject.Find("outOf").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("green", GameObject.Find("greenIf").GetComponent<MeshRenderer>().material.name);
		Assert.Equal("green", GameObject.Find("greenIfGems").GetComponent<MeshRenderer>().material.name);
		Assert.All(hidden, name => Assert.Null(GameObject.Find(name)));
		Assert.All(shown, name => Assert.NotNull(GameObject.Find(name)));
	}

	/// <summary>
	/// A single Enter pass covers the story triggers. After two frames, trigger1 hides and shows
	/// its objects, the door is destroyed, and gravity is off with a sound playing. The rock is
	/// reparented to the ball and loses its Rigidbody.
	/// </summary>
	[Fact]
	public void Story_triggers_flip_gravity_and_stick_objects_to_the_player() {
		Play("story", () => {
			Levels.Ball();
			Levels.Trigger<trigger1>("trigger1", 0, 0, 0);
			Levels.Trigger<hideOnTrigger1>("hideOnTrigger1", 0, 0, 0);
			Levels.Trigger<showOnTrigger1>("showOnTrigger1", 0, 0, 0);
			Levels.Trigger<destroyOnTouch>("destroyOnTouch", 0, 0, 0).target = Levels.Obj("door");
			Levels.Trigger<changeGravity>("changeGravity", 0, 0, 0);
			GameObject rock = Levels.Obj("rock", 4, 1, 0);
			rock.AddComponent<Rigidbody>();
			Levels.Trigger<absorb>("absorb", 0, 0, 0).magneticObject = rock;
		});
		Assert.False(GameObject.Find("showOnTrigger1").GetComponent<MeshRenderer>().enabled);
		foreach (string name in new[] { "trigger1", "destroyOnTouch", "changeGravity", "absorb" })
			Enter(GameObject.Find(name).transform);
		Host.Frames(2);
		Assert.True(ball.trigger1);
		Assert.Null(GameObject.Find("hideOnTrigger1"));
		Assert.True(GameObject.Find("showOnTrigger1").GetComponent<MeshRenderer>().enabled);
		Assert.Null(GameObject.Find("door"));
		Assert.False(Ball.GetComponent<Rigidbody>().useGravity);
		Assert.True(GameObject.Find("changeGravity").GetComponent<AudioSource>().isPlaying);
		GameObject rock = GameObject.Find("rock");
		Assert.Equal(Ball.transform, rock.transform.parent);
		Assert.Null(rock.GetComponent<Rigidbody>());
		// The rock starts at z 0 under the ball, so moving the ball 3 along z must carry it to z 3
		// at once, with no frame in between.
		Ball.transform.position += new Vector3(0, 0, 3);
		Assert.Equal(3, rock.transform.position.z, 4);
	}

	/// <summary>
	/// Animated scenery is sampled at two points: after 59 frames and after 240 more.
	/// </summary>
	[Fact]
	public void Moving_scenery_moves_turns_scales_spawns_and_hides_frame_by_frame() {
		Play("scenery", () => {
			Levels.Ball();
			Levels.Obj("crusher").AddComponent<BoxCrusher>();
			Levels.Obj("lift").AddComponent<moveUpDown>();
			Levels.Obj("yScale").AddComponent<yScaleUpDown>().factor = 0.5f;
			Levels.Obj("accordian").AddComponent<accordianYScale>();
			Levels.Obj("randomScale").AddComponent<RandomizeScale>();
			Levels.Obj("spinner").AddComponent<rotate>();
			Levels.Obj("roller").AddComponent<rotateForward>();
			Levels.Obj("cloud").AddComponent<CloudRotation>();
			Levels.Obj("quiver").AddComponent<quiverYRot180>();
			Levels.Obj("lamp").AddComponent<Light>().gameObject.AddComponent<upDownLightIntensity>();
			Levels.Obj("locked").AddComponent<lockRotation>().transform.Rotate(new Vector3(0, 30, 0));
			Levels.Obj("sign", 0, 0, -20).AddComponent<Billboard>();
			Levels.Obj("grower").AddComponent<colideAfterTime>().gameObject.layer = 9;
			Levels.Obj("drop").AddComponent<SphereCollider>().gameObject.AddComponent<droplet>();
			GameObject pebble = Host.MakePrefab(Levels.Obj("pebble"));
			Levels.Obj("spitter", 0, 2, 0).AddComponent<SpitBalls>().originalBall = pebble;
			Levels.Obj("fader", 0, 1, 5).AddComponent<MeshRenderer>().gameObject.AddComponent<fadeIn>();
			Levels.Obj("radio").AddComponent<AudioSource>().gameObject.AddComponent<playerZVolume>().player = GameObject.Find("ball").transform;
		});
		Transform T(string name) => GameObject.Find(name).transform;
		// The droplet is hit before any frame. After 59 frames its y scale is 0.01, and later it
		// must be gone.
		GameObject.Find("drop").SendMessage("OnCollisionEnter", new Collision());
		// The ball is moved to z 100 before any frame, so the z-dependent volume and the sign's
		// facing are computed against that spot.
		Ball.transform.position = new Vector3(0, 1, 100);
		Host.Frames(59);
		Assert.Equal(0.2f, T("crusher").position.y, 2);
		Assert.Equal(65, T("lift").position.y, 2);
		Assert.Equal(1.5f, T("yScale").localScale.y, 1);
		Assert.InRange(T("accordian").localScale.y, 0.1f, 1);
		Assert.Equal(65, T("spinner").eulerAngles.y, 0);
		Assert.Equal(65, T("roller").eulerAngles.z, 0);
		Assert.Equal(3, T("cloud").eulerAngles.y, 1);
		Assert.True(T("quiver").eulerAngles.y <= 1 || T("quiver").eulerAngles.y >= 359);
		Assert.InRange(GameObject.Find("lamp").GetComponent<Light>().intensity, 0.2f, 0.6f);
		Assert.Equal(0, T("locked").eulerAngles.y, 3);
		Assert.Equal(0, T("sign").forward.x, 3);
		Assert.True(T("sign").forward.z > 0.9f);
		// The grower must be at 1/6 scale on layer 9 after 59 frames, and on layer 0 after 240
		// more.
		Assert.Equal(1 / 6f, T("grower").localScale.x, 2);
		Assert.Equal(9, GameObject.Find("grower").layer);
		Assert.Equal(0.01f, T("drop").localScale.y);
		Assert.False(GameObject.Find("fader").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0.4f, GameObject.Find("radio").GetComponent<AudioSource>().volume, 4);
		Host.Frames(240);
		Assert.Equal(0, GameObject.Find("grower").layer);
		Assert.Equal(7, GameObject.Find("pebble(Clone)").transform.position.y);
		Assert.InRange(T("randomScale").localScale.x, 0.9f, 1.1f);
		Assert.NotEqual(1, T("randomScale").localScale.x);
		Assert.Null(GameObject.Find("drop"));
		Light lamp = GameObject.Find("lamp").GetComponent<Light>();
		// Intensity is sampled here and again two frames later. The absolute difference must be
		// 2.8/60, about 0.047, so either direction of the ramp passes.
		Host.Frame(3);
		float overshot = lamp.intensity;
		Host.Frames(2);
		Assert.Equal(2.8f / 60, Mathf.Abs(overshot - lamp.intensity), 3);
	}

	/// <summary>
	/// A ball speed of 3 plays the light impact and 4 plays the big one. impactNoise stays silent
	/// on a hit before 30 frames have passed. playFromLeftOff moves leftOffAt from the saved 12 to
	/// 12.5 and keeps music playing.
	/// </summary>
	[Fact]
	public void Impacts_sound_by_speed_and_music_resumes_where_it_left_off() {
		PlayerPrefs.SetFloat("leftOffAt", 12);
		Play("basic2", () => {
			playFromLeftOff p = Levels.Ball().gameObject.AddComponent<playFromLeftOff>();
			p.music = Levels.Obj("music").AddComponent<AudioSource>();
			p.music2 = Levels.Obj("music2").AddComponent<AudioSource>();
			Levels.Trigger<impactNoise>("crate", 0, 0, 0);
		});
		ball b = Ball.GetComponent<ball>();
		Ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
		Ball.SendMessage("OnCollisionEnter", new Collision());
		Assert.True(b.impact.isPlaying && !b.bigImpact.isPlaying);
		Ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 4);
		Ball.SendMessage("OnCollisionEnter", new Collision());
		Assert.True(b.bigImpact.isPlaying);
		GameObject crate = GameObject.Find("crate");
		crate.SendMessage("OnCollisionEnter", new Collision());
		Assert.False(crate.GetComponent<AudioSource>().isPlaying);
		Host.Frames(30);
		crate.SendMessage("OnCollisionEnter", new Collision());
		Assert.True(crate.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(12.5f, PlayerPrefs.GetFloat("leftOffAt"), 2);
		Assert.True(GameObject.Find("music").GetComponent<AudioSource>().isPlaying);
	}

	/// <summary>
	/// M is honoured only after won. It restarts at intro with gems deleted, and with mutate,
	/// hasBomb, hasCube and won at 1 and hub set to hubhub. In mutate mode the ball grows to 1.1
	/// and spits within 31 frames. The F10-F12 chord followed by F2 sets gems to 1, and N sets
	/// mutate to 0.
	/// </summary>
	[Fact]
	public void M_after_a_win_restarts_in_mutate_mode_where_the_ball_spits_and_grows() {
		PlayerPrefs.SetInt("won", 1);
		PlayerPrefs.SetInt("gems", 9);
		Play("basic1");
		Tap(KeyCode.M);
		Host.Frame();
		Assert.Equal("intro", Level);
		Assert.False(PlayerPrefs.HasKey("gems"));
		foreach (string key in new[] { "mutate", "hasBomb", "hasCube", "won" }) Assert.Equal(1, PlayerPrefs.GetInt(key));
		Assert.Equal("hubhub", PlayerPrefs.GetString("hub"));
		// The static flag is set directly, because nothing in the loaded intro sets it before
		// these frames run.
		ball.playing = true;
		Host.Frames(31);
		Assert.Equal(1.1f, Ball.transform.localScale.x, 4);
		Assert.NotNull(GameObject.Find("spitBall(Clone)"));
		Tap(KeyCode.F10, KeyCode.F11, KeyCode.F12);
		Tap(KeyCode.F2);
		Assert.Equal(1, PlayerPrefs.GetInt("gems"));
		Tap(KeyCode.N);
		Assert.Equal(0, PlayerPrefs.GetInt("mutate"));
	}

	/// <summary>
	/// The final trigger reparents the ball to saturn and destroys the platform. It hides the goal,
	/// plays saturn's sound, shows the unlock text and stores won as 1.
	/// </summary>
	[Fact]
	public void The_final_goal_carries_the_ball_off_and_rolls_the_credits() {
		Play("sat1", () => {
			Levels.Ball();
			SaturnTransition s = Levels.Trigger<SaturnTransition>("final", 0, 0, 0);
			s.saturn = Levels.Obj("saturn", 50, 0, 0);
			s.saturn.AddComponent<AudioSource>();
			s.goal = s.gameObject;
			s.plat = Levels.Obj("plat");
		});
		Enter(GameObject.Find("final").transform);
		Host.Frame();
		Assert.Equal("saturn", Ball.transform.parent.name);
		Assert.Null(GameObject.Find("plat"));
		Assert.False(GameObject.Find("final").GetComponent<MeshRenderer>().enabled);
		Assert.True(GameObject.Find("saturn").GetComponent<AudioSource>().isPlaying);
		Assert.True(Drawn("M. Mode unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("won"));
	}

	/// <summary>
	/// Run once with Steam running and once without. Both achievements must be set only when it
	/// runs, while mapX is always cleared and Map0 always loaded.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void The_achievement_trigger_sets_every_achievement_when_Steam_runs(bool steam) {
		if (steam) Steamworks.SteamHost.Run("player", "ACH_WIN", "ACH_GEMS");
		PlayerPrefs.SetFloat("mapX", 1);
		// Map0 is registered as the level the trigger loads.
		Host.AddLevel("Map0", () => Levels.Ball());
		Play("sat2", () => { Levels.Ball(); Levels.Trigger<steamTest>("steam", 0, 0, 0); });
		Enter(GameObject.Find("steam").transform);
		Host.Frame();
		Assert.Equal(steam ? 2 : 0, Steamworks.SteamHost.achieved.Count);
		Assert.False(PlayerPrefs.HasKey("mapX"));
		Assert.Equal("Map0", Level);
	}
}
