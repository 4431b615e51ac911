/*
 * Checks the first level's camera rigs and camera effects. Each test places the player, steers it
 * with input and steps frames, then compares the main camera's position and direction with
 * expected offsets. Rig swaps in a given rig and control scheme, Strike spawns a short-lived
 * hitbox that causes a hit pause, and FreezesAndThaws checks that the time scale drops to zero and
 * comes back. Expected distances assume a follow distance of 8, and aim input held for 25 frames
 * turns the view about 20°. Zoom and indoor triggers, diorama centres, see-through walls and
 * mouse-driven UI are covered too.
 */
using UnityEngine;
using Xunit;

/// <summary>J24–J28: the cameras of the first level and their effects, where each sits as the player
/// moves.</summary>
public class CameraTests : PlayerTest
{
	Transform Cam { get { return Camera.main.transform; } }

	static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.3f)
	{
		// Compares vectors by distance and prints both in the failure message.
		Assert.True ((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
	}

	/// <summary>The level watched by rig R, played with controls C asking it for the follow mode.</summary>
	R Rig<R, C> (Vector3 offset, bool inPlayer = false) where R : CameraBase where C : MovementBase
	{
		// The player is placed at (-10, 0, -10) facing north before the rig is built, so the rig's
		// start position is measured from there. With inPlayer, the rig is parented to the player
		// at zero offset. The five frames afterwards let the rig settle.
		R rig = null;
		Place (new Vector3 (-10f, 0f, -10f), 0f);
		Engine.Build (() => {
			rig = TestScenes.BuildRig<R> (player.transform, inPlayer ? Vector3.zero : player.transform.position + offset, inPlayer ? player.transform : null);
			TestScenes.Controls<C> (player);
		});
		Engine.Step (5);
		return rig;
	}

	/// <summary>A blade strikes the player: the hit freezes the game for pause frames.</summary>
	void Strike (float pause)
	{
		Engine.Build (() => {
			GameObject blade = Scenes.Make ("Blade", null, player.transform.position + new Vector3 (0f, 1f, -1f));
			Scenes.Add<Rigidbody> (blade, r => r.isKinematic = true);
			Scenes.Add<SphereCollider> (blade, c => { c.isTrigger = true; c.radius = 0.5f; });
			// The blade is a kinematic trigger sphere above and just south of the player. It hits
			// only the player layer and gives no knockback. Its lifetime of 0.01 s is shorter than
			// one 0.02 s frame.
			Scenes.Add<DamageHitbox> (blade, d => { d.damageLayers = 1 << Scenes.PlayerLayer; d.KnockbackAmt = 0f; d.HitPause = pause; d.Lifetime = 0.01f; });
		});
		Engine.Step ();
	}

	/// <summary>A hit freezes the game, and the camera lets it go again a few frames later.</summary>
	void FreezesAndThaws ()
	{
		Strike (3f);
		Assert.Equal (0f, Time.timeScale);
		Engine.Step (4);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void J24_TheCameraTakesTheModeOfTheActiveController ()
	{
		// Facing 270° points the player west.
		Place (new Vector3 (-10f, 0f, -10f), 270f);
		Hold ("Move Horizontal", -1f, 30); // follow: stays behind as the player walks west
		Engine.Step (60);
		Vector3 p = player.transform.position;
		// The expected spot is 8 south of the player at a height of 0.3, whatever way the player
		// faces.
		Near (new Vector3 (p.x, 0.3f, p.z - 8f), Cam.position);

		// Holding Shoot switches the camera to shoulder mode.
		Input.SetButton ("Shoot", true); // shoulder: behind the player's back, a step to its right
		Engine.Step (40);
		Near (p - player.transform.forward * 8f + player.transform.right, Cam.position, 0.5f);
		Input.SetButton ("Shoot", false);

		Place (p, 0f); // lock-on: high up, beyond the player from its target, looking at both
		Transform target = null;
		// The target is 10 north of the player, on EnemyLayer so that LockOn can take it.
		Engine.Build (() => target = Scenes.Box ("Target", p + new Vector3 (0f, 1f, 10f), Vector3.one, Scenes.EnemyLayer).transform);
		Engine.Step ();
		Press ("LockOn");
		Engine.Step (60);
		Assert.True (Cam.position.y > 5f);
		Assert.True (Cam.position.z < p.z - 5f);
		Assert.True (Cam.forward.y < 0f && Cam.forward.z > 0.5f); // turning, slowly, to look down at them
		Press ("LockOn");

		// First person: at the player, looking its way.
		Engine.Build (() => TestScenes.Controls<ShooterControls> (player, CameraMode.FIRSTPERSON));
		Engine.Step (5);
		Near (player.transform.position, Cam.position, 0.01f);
		Assert.Equal (player.transform.eulerAngles.y, Cam.eulerAngles.y, 1); // its pitch kept from before

		// Diorama: high above, following the player's x one for one near the middle.
		Place (new Vector3 (-2f, 0f, -10f), 0f);
		Engine.Build (() => TestScenes.Controls<CardinalDirectionMovement> (player, CameraMode.DIORAMA));
		Engine.Step (5);
		Vector3 at = Cam.position;
		Hold ("Move Horizontal", 1f, 20);
		Engine.Step (30);
		// The camera's x must have moved by exactly the player's change in x from -2.
		Assert.Equal (at.x + player.transform.position.x + 2f, Cam.position.x, 2);
		Assert.Equal (at.y, Cam.position.y, 2);
		Assert.True (Cam.forward.y < -0.3f); // looking down on the room
	}

	[Fact]
	public void J25_TheFollowCameraTrailsThePlayerAndOrbitsWithTheAim ()
	{
		Rig<FollowCamera, FreeMovementControls> (new Vector3 (0f, 2f, -8f));
		Near (player.transform.position + new Vector3 (0f, 2f, -8f), Cam.position);
		Hold ("Move Vertical", 1f, 30);
		Engine.Step (30);
		Near (player.transform.position + new Vector3 (0f, 2f, -8f), Cam.position); // followed
		Input.SetAxis ("Aim Horizontal", 1f);
		Engine.Step (25);
		Input.SetAxis ("Aim Horizontal", 0f);
		Vector3 back = player.transform.position - Cam.position;
		Assert.InRange (Vector3.Angle (Vector3.forward, new Vector3 (back.x, 0f, back.z)), 18f, 22f); // swung 20° round
		Assert.Equal (8f, new Vector3 (back.x, 0f, back.z).magnitude, 1);
		FreezesAndThaws ();

		// The Indoors box lies 3 north of the player. While inside it the follow distance is 16,
		// and it returns to 8 on leaving.
		Engine.Build (() => Scenes.Box ("House", player.transform.position + Vector3.forward * 3f, new Vector3 (4f, 2f, 2f), 0, trigger: true).tag = "Indoors");
		FollowCamera follow = Cam.GetComponent<FollowCamera> ();
		Hold ("Move Vertical", 1f, 25); // in at one door
		Assert.Equal (16f, follow.FollowDistance);
		Hold ("Move Vertical", 1f, 40); // and out at the other
		Assert.Equal (8f, follow.FollowDistance); // back to its own distance
	}

	[Fact]
	public void J25_TheShoulderCameraTurnsThePlayerWithIt ()
	{
		Rig<BehindTheShoulder, ShooterControls> (new Vector3 (0f, 2f, -8f));
		Near (player.transform.position - Vector3.forward * 8f, Cam.position);
		Input.SetAxis ("Aim Horizontal", 1f);
		Engine.Step (25);
		Input.SetAxis ("Aim Horizontal", 0f);
		Engine.Step ();
		// The player's yaw matches the camera's to one decimal place.
		Assert.Equal (Cam.eulerAngles.y, player.transform.eulerAngles.y, 1); // the player turned with it
		Near (player.transform.position - player.transform.forward * 8f, Cam.position);
		FreezesAndThaws (); // used to stay frozen: its update never counted the freeze down
	}

	[Fact]
	public void J25_TheFirstPersonCameraLooksFromThePlayer ()
	{
		// Built inside the player, so the camera moves and turns with it.
		Rig<FirstPersonCamera, ShooterControls> (Vector3.zero, inPlayer: true);
		Input.SetAxis ("Aim Horizontal", -1f);
		Engine.Step (25);
		Input.SetAxis ("Aim Horizontal", 0f);
		Engine.Step ();
		// Aim input of -1 for 25 frames turns the player from 0° to about 340°.
		Assert.InRange (player.transform.eulerAngles.y, 335f, 345f); // turned 20° to the left
		Near (player.transform.position, Cam.position, 0.01f);
		Near (player.transform.forward, Cam.forward, 0.01f);
		FreezesAndThaws ();
	}

	[Fact]
	public void J25_TheSideViewWatchesFromTheSouth ()
	{
		Rig<SideView, SideScrollerControls> (new Vector3 (0f, 2f, -8f));
		Hold ("Move Horizontal", 1f, 30);
		Engine.Step (30);
		Assert.True (player.transform.position.x > -7f);
		// The side view keeps exactly 8 south of the player and looks straight north, within 0.01.
		Near (player.transform.position - Vector3.forward * 8f, Cam.position, 0.01f);
		Assert.Equal (Vector3.forward, Cam.forward);
		FreezesAndThaws ();
	}

	[Fact]
	public void J25_TheRunAndGunCameraFollowsTheTankControls ()
	{
		Rig<RunNGunCamera, RunNGunControls> (new Vector3 (0f, 2f, -8f));
		Near (player.transform.position - Vector3.forward * 7f, Cam.position); // 8 back, pulled 1 in
		Hold ("Move Vertical", 1f, 30);
		Engine.Step (30);
		Near (player.transform.position - Vector3.forward * 7f, Cam.position);
		Input.SetAxis ("Aim Horizontal", 1f);
		Engine.Step (25);
		Input.SetAxis ("Aim Horizontal", 0f);
		Vector3 back = player.transform.position - Cam.position;
		Assert.InRange (Vector3.Angle (Vector3.forward, new Vector3 (back.x, 0f, back.z)), 18f, 22f);
		FreezesAndThaws ();
	}

	[Fact]
	public void J25_TheRunAndGunShoulderViewSitsToTheSideAtEveryHeading ()
	{
		RunNGunCamera rig = Rig<RunNGunCamera, RunNGunControls> (new Vector3 (0f, 2f, -8f));
		// A sideways offset of 1, with the rig forced into SHOULDER mode.
		rig.offset = new Vector3 (1f, 0f, 0f);
		rig.SetMode (CameraMode.SHOULDER);
		foreach (float yaw in new[] { 0f, 90f })
		{
			Place (player.transform.position, yaw);
			// For both headings the camera sits one unit along its own right from the player.
			Assert.Equal (1f, Vector3.Dot (Cam.position - player.transform.position, Cam.right), 2);
		}
	}

	[Fact]
	public void J26_AHitFreezesTheGameForItsPause ()
	{
		Place (new Vector3 (-10f, 0f, -10f), 90f);
		input.SetAction ("Move Horizontal", 1f);
		Engine.Step (20);
		// With a pause of 5 the game is still frozen after 3 frames and running again after 6.
		Strike (5f);
		float x = player.transform.position.x;
		Engine.Step (3);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (x, player.transform.position.x); // nothing moves
		Engine.Step (3);
		Assert.Equal (1f, Time.timeScale);
		Engine.Step ();
		Assert.True (player.transform.position.x > x);
		input.SetAction ("Move Horizontal", 0f);
	}

	[Fact]
	public void J26_AShakeAndAKickbackJoltTheCamera ()
	{
		Place (new Vector3 (-10f, 0f, -10f), 0f);
		Engine.Step (60);
		Vector3 rest = Cam.position;
		GameObject timer = null;
		// After 0.1 s the rumbleOnTimer shakes with amount 2. Eight frames, 0.16 s, is past that,
		// and the component has removed itself.
		Engine.Build (() => timer = Scenes.Add<rumbleOnTimer> (Scenes.Make ("Rumble"), r => { r.seconds = 0.1f; r.amount = 2f; }).gameObject);
		Engine.Step (8);
		Assert.Null (timer.GetComponent<rumbleOnTimer> ()); // done, once
		Assert.True ((Cam.position - rest).magnitude > 0.05f, "shaken");
		Engine.Step (30);
		Near (rest, Cam.position, 0.05f);

		Character enemy = null;
		// A StartDelay of 100 keeps the enemy idle while it is damaged.
		Engine.Build (() => enemy = Scenes.BuildEnemy<AIController> (new Vector3 (-10f, 0f, 0f), fill: a => a.StartDelay = 100f).character);
		Engine.Step ();
		enemy.TakeDamage (10f);
		Engine.Step (30); // it dies 0.3 s later and kicks the camera toward itself
		Assert.Null (Object.FindObjectOfType<AIController> ());
		// The enemy stands north at z = 0, so the kick moves the camera north by more than 0.3.
		Assert.True (Cam.position.z - rest.z > 0.3f);
		Engine.Step (100);
		Near (rest, Cam.position, 0.05f);
	}

	[Fact]
	public void J26_ZoomTriggersAndIndoorsSetTheCameraDistance ()
	{
		CameraBase cam = Cam.GetComponent<CameraBase> ();
		Engine.Build (() => {
			// ZoomOut is at x = -14 and sets a distance of 14. ZoomBack, at x = -6, keeps the
			// default. Walking east from -17 passes both.
			Scenes.Add<ZoomTrigger> (Scenes.Box ("ZoomOut", new Vector3 (-14f, 1f, -10f), new Vector3 (1f, 2f, 4f), 0, trigger: true), z => z.FollowDistance = 14f);
			Scenes.Add<ZoomTrigger> (Scenes.Box ("ZoomBack", new Vector3 (-6f, 1f, -10f), new Vector3 (1f, 2f, 4f), 0, trigger: true));
			Scenes.Box ("House", new Vector3 (-10f, 1f, -20f), new Vector3 (4f, 2f, 4f), 0, trigger: true).tag = "Indoors";
		});
		Place (new Vector3 (-17f, 0f, -10f), 90f);
		Hold ("Move Horizontal", 1f, 25); // through the first trigger
		Engine.Step (60);
		Assert.Equal (14f, cam.FollowDistance);
		// The z gap to the camera rounds to 14.
		Assert.Equal (14f, player.transform.position.z - Cam.position.z, 0);
		Hold ("Move Horizontal", 1f, 60); // and the second
		Assert.Equal (8f, cam.FollowDistance);

		Place (new Vector3 (-10f, 0f, -20f), 0f); // indoors
		// Inside the Indoors box the distance is 16. Walking north out of it for 30 frames brings
		// back 8.
		Assert.Equal (16f, cam.FollowDistance);
		Hold ("Move Vertical", 1f, 30);
		Assert.Equal (8f, cam.FollowDistance);
	}

	[Fact]
	public void J26_ACenterPointTriggerKnowsWhenThePlayerIsInside_ACenterTriggerMovesTheDioramaCentre ()
	{
		CenterPointTrigger zone = null;
		// The zone spans z -6 to -4 and y 0 to 2. The player's centre is inside it only when
		// placed at z = -5, y = 0.5.
		Engine.Build (() => zone = Scenes.Add<CenterPointTrigger> (Scenes.Box ("Zone", new Vector3 (-10f, 1f, -5f), new Vector3 (4f, 2f, 2f), 0, trigger: true)));
		Place (new Vector3 (-10f, 0f, -8f), 0f);
		Assert.False (zone.InTrigger);
		Place (new Vector3 (-10f, 0.5f, -5f), 0f); // its centre point is inside
		Assert.True (zone.InTrigger);
		Place (new Vector3 (-10f, 0f, -2f), 0f);
		Assert.False (zone.InTrigger);

		CameraBase cam = Cam.GetComponent<CameraBase> ();
		Engine.Build (() => TestScenes.Controls<CardinalDirectionMovement> (player, CameraMode.DIORAMA));
		Engine.Step (5);
		Vector3 center = cam.CameraCenter, at = Cam.position;
		// The 2-unit box is centred on the player, so the player is already inside it. The Vector2
		// (3, 4) becomes a CameraCenter of (3, 4, 0).
		Engine.Build (() => Scenes.Add<CenterTrigger> (Scenes.Box ("Center", player.transform.position, new Vector3 (2f, 2f, 2f), 0, trigger: true), c => c.CameraCenter = new Vector2 (3f, 4f)));
		Engine.Step (2);
		Assert.True (cam.CameraCenter == new Vector3 (3f, 4f, 0f));
		// The camera moves by exactly the amount the centre moved.
		Near (at + cam.CameraCenter - center, Cam.position, 0.01f);
	}

	[Fact]
	public void J27_AWallBetweenTheCameraAndThePlayerIsSeeThrough ()
	{
		Material near = new Material { name = "Near" }, far = new Material { name = "Far" };
		Renderer wall = null, post = null;
		Engine.Build (() => {
			// Only layer 12 is tested for blocking, and the wall is built on it.
			Scenes.Add<LevelTransparency> (Camera.main.gameObject, l => l.mask = 1 << 12);
			// The wall at z = -14 lies between the player at -10 and a camera 8 behind at -18. The
			// post at z = -17 stands right by the camera.
			GameObject w = Scenes.Box ("Wall", new Vector3 (-10f, 2f, -14f), new Vector3 (6f, 4f, 0.5f), 12);
			wall = Scenes.Add<MeshRenderer> (w, r => r.sharedMaterial = new Material { color = Color.red });
			Scenes.Add<TransparencyManager> (w);
			GameObject p = Scenes.Make ("Post", null, new Vector3 (-10f, 0.3f, -17f));
			post = Scenes.Add<MeshRenderer> (p, r => r.sharedMaterial = far);
			Scenes.Add<TransluscentWhenNearCamera> (p, t => { t.r = post; t.NearMaterial = near; t.FarMaterial = far; });
		});
		Place (new Vector3 (-10f, 0f, -10f), 0f);
		Engine.Step (60);
		Assert.Equal (0.5f, wall.material.color.a); // seen through
		Assert.Equal (Color.red.r, wall.material.color.r);
		Assert.Equal (near, post.sharedMaterial); // the post right by the camera fades
		// The near material is faded to about a quarter alpha.
		Assert.Equal (1f / 4f, near.color.a, 1);

		// Forty frames east take the player clear of the wall.
		Hold ("Move Horizontal", 1f, 40); // walk out from behind it; the camera follows
		Engine.Step (60);
		Assert.Equal (1f, wall.material.color.a);
		Assert.Equal (far, post.sharedMaterial);
	}

	[Fact]
	public void J28_TheReticleFollowsTheMouseAndTheMenuLeansToIt ()
	{
		MouseAim reticle = null;
		RotateWithMouse menu = null;
		Engine.Build (() => {
			// The reticle starts at (50, 25), inside a 100 by 50 bounds rect, with a sensitivity
			// of 100.
			reticle = Scenes.Add<MouseAim> (Scenes.Make ("Reticle", null, new Vector3 (50f, 25f, 3f)), m => { m.bounds = new Rect (0f, 0f, 100f, 50f); m.Sensitivity = 100f; });
			menu = Scenes.Add<RotateWithMouse> (Scenes.Make ("Menu"), r => r.MouseDriven = true);
		});
		Input.SetAxis ("Mouse X", 1f);
		Input.SetAxis ("Mouse Y", -0.5f);
		Engine.Step (10);
		// Ten frames is 0.2 s, giving 1 × 100 × 0.2 = 20 right and -0.5 × 100 × 0.2 = -10 up, so
		// (70, 15). The z is flattened from 3 to 0.
		Near (new Vector3 (70f, 15f, 0f), reticle.transform.position, 0.01f);
		Engine.Step (50);
		// Another second would carry the reticle to (170, -35), so it is clamped at the corner
		// (100, 0).
		Near (new Vector3 (100f, 0f, 0f), reticle.transform.position, 0.01f); // held inside its bounds

		Input.mousePosition = new Vector3 (Screen.width, Screen.height / 2f, 0f); // the right edge
		Engine.Step ();
		// At the right edge the menu yaws 10° and does not pitch, and the cursor stays unlocked.
		Assert.Equal (10f, menu.transform.eulerAngles.y, 2);
		Assert.Equal (0f, menu.transform.eulerAngles.x, 2);
		Assert.Equal (CursorLockMode.None, Cursor.lockState);
		Input.mousePosition = new Vector3 (Screen.width / 2f, 0f, 0f); // the bottom
		Engine.Step ();
		// At the bottom edge it pitches -5°, read back as 355°.
		Assert.Equal (355f, menu.transform.eulerAngles.x, 2);
		Assert.Equal (0f, menu.transform.eulerAngles.y, 2);

		// A button at the right edge: the menu leans to it instead of the mouse.
		menu.SetCurrentButtonPosition (Scenes.Make ("Button", null, new Vector3 (Screen.width, Screen.height / 2f, 0f)).transform);
		Engine.Step ();
		Assert.Equal (10f, menu.transform.eulerAngles.y, 2);
		Assert.Equal (0f, menu.transform.eulerAngles.x, 2);
	}
}
