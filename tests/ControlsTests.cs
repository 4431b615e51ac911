using UnityEngine;
using Xunit;

/// <summary>J15–J19: each control scheme in the first level, and the controller the switcher picks.</summary>
public class ControlsTests : PlayerTest
{
	static Vector3 Flat (Vector3 v) { return new Vector3 (v.x, 0f, v.z).normalized; }

	/// <summary>Walks with an action held, lets the walk die down, and returns the flat direction the
	/// player went.</summary>
	new Vector3 Walk (string action, float value, int frames)
	{
		Vector3 start = player.transform.position;
		Hold (action, value, frames);
		Engine.Step (30);
		return Flat (player.transform.position - start);
	}

	[Fact]
	public void J15_WalkingGoesTheWayTheCameraLooks ()
	{
		Hold ("Aim Horizontal", 1f, 50); // the follow camera turns to the north-east
		Vector3 look = Flat (Camera.main.transform.forward);
		Assert.True (look.x > 0.3f);

		// The level's free controls: the player walks where the camera looks and turns to face its walk.
		Assert.True (Vector3.Dot (Walk ("Move Vertical", 1f, 40), look) > 0.95f);
		Assert.True (Vector3.Dot (player.transform.forward, look) > 0.95f);

		// The eased free controls walk the same way and leave the facing alone.
		Engine.Build (() => TestScenes.Controls<FreeMovementControls> (player));
		Place (player.transform.position, 180f);
		look = Flat (Camera.main.transform.forward);
		Vector3 went = Walk ("Move Vertical", 1f, 40);
		Assert.True (Vector3.Dot (went, look) > 0.95f, "went " + went + " looking " + look);
		Assert.Equal (180f, player.transform.eulerAngles.y, 1);
		Vector3 right = Walk ("Move Horizontal", 1f, 40);
		Assert.True (Vector3.Dot (right, Flat (Camera.main.transform.right)) > 0.95f);
	}

	[Fact]
	public void J16_WorldAxisControlsIgnoreTheCamera ()
	{
		Hold ("Aim Horizontal", 1f, 50); // the camera turns; these schemes pay it no heed
		Engine.Build (() => TestScenes.Controls<CardinalDirectionMovement> (player));
		Place (new Vector3 (-10f, 0f, 0f), 0f);
		Assert.Equal (Vector3.right, Walk ("Move Horizontal", 1f, 30));
		Assert.Equal (90f, player.transform.eulerAngles.y, 1); // faces east, its walk
		Assert.Equal (Vector3.forward, Walk ("Move Vertical", 1f, 30));
		Assert.Equal (0f, player.transform.eulerAngles.y, 1);

		// The side-scroller only walks along x, at no more than the player's top speed.
		Engine.Build (() => TestScenes.Controls<SideScrollerControls> (player));
		Place (new Vector3 (10f, 0f, -10f), 0f);
		Assert.Equal (Vector3.zero, Walk ("Move Vertical", 1f, 30));
		input.SetAction ("Move Horizontal", -1f);
		Engine.Step (100);
		input.SetAction ("Move Horizontal", 0f);
		Assert.Equal (-player.MOVE_MAX_SPEED, player.WalkMovement.x, 1);
		Assert.InRange (player.transform.position.x, -10f, -5f); // 2 s west
		Assert.Equal (-10f, player.transform.position.z, 2);
	}

	[Fact]
	public void J17_ShooterControlsFaceTheAimAndStrafe ()
	{
		Input.SetButton ("Shoot", true); // holding fire takes the shooter controls
		Engine.Step ();
		Assert.True (player.GetComponent<ShooterControls> ().enabled);
		Hold ("Aim Horizontal", 1f, 25);
		Engine.Step (30);
		float yaw = player.transform.eulerAngles.y;
		Assert.InRange (yaw, 15f, 25f); // turned with the camera
		Assert.True (Vector3.Dot (Flat (Camera.main.transform.forward), player.transform.forward) > 0.99f);

		Vector3 side = Walk ("Move Horizontal", 1f, 30);
		Assert.True (Vector3.Dot (side, player.transform.right) > 0.99f); // strafed
		Assert.Equal (yaw, player.transform.eulerAngles.y, 1); // without turning
		Assert.True (Vector3.Dot (Walk ("Move Vertical", -1f, 30), -player.transform.forward) > 0.99f); // backed up
		Input.SetButton ("Shoot", false);
	}

	[Fact]
	public void J17_TankControlsTurnTheBodyUpToAQuarterTurn ()
	{
		Engine.Build (() => TestScenes.Controls<RunNGunControls> (player));
		Place (new Vector3 (-10f, 0f, -10f), 0f);
		Hold ("Aim Horizontal", 1f, 60);
		Assert.InRange (player.transform.eulerAngles.y, 75f, 90f); // held at a quarter turn east
		Assert.True (Vector3.Dot (Walk ("Move Vertical", 1f, 30), player.transform.forward) > 0.99f);
		Hold ("Aim Horizontal", -1f, 120);
		Assert.InRange (player.transform.eulerAngles.y, 270f, 285f); // and a quarter turn west
	}

	[Fact]
	public void J18_LockedOnThePlayerStrafesAroundItsTargetFacingIt ()
	{
		Transform target = null;
		Engine.Build (() => target = Scenes.Box ("Target", new Vector3 (-10f, 1f, 10f), Vector3.one, Scenes.EnemyLayer).transform);
		Place (new Vector3 (-10f, 0f, 0f), 0f);
		Press ("LockOn");
		Assert.True (player.GetComponent<LockOnControls> ().enabled);
		Hold ("Move Horizontal", 1f, 50);
		Vector3 toTarget = Flat (target.position - player.transform.position);
		Assert.True (player.transform.position.x > -5f); // went round to the east
		Assert.True (Vector3.Dot (player.transform.forward, toTarget) > 0.99f);
		Assert.InRange ((target.position - player.transform.position).magnitude, 9f, 13f);
	}

	/// <summary>A ledge to the north with a thin trigger of the tag in front of it, facing south.</summary>
	void Ledge (string tag, float width)
	{
		Engine.Build (() => {
			Scenes.Box ("Ledge", new Vector3 (-10f, 2f, 4.5f), new Vector3 (20f, 4f, 2f), Scenes.SolidLayer);
			GameObject front = Scenes.Box (tag, new Vector3 (-10f, 2.25f, 3f), new Vector3 (width, 4.5f, 0.1f), 0, trigger: true);
			front.tag = tag;
			front.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
		});
		Place (new Vector3 (-10f, 0f, 0f), 0f);
	}

	/// <summary>Pushes forward (both inputs the game reads) until the controller takes over.</summary>
	void Attach<T> () where T : MovementBase
	{
		input.SetAction ("Move Vertical", 1f);
		Input.SetAxis ("Vertical", 1f);
		for (int i = 0; i < 100 && !player.GetComponent<T> ().enabled; i++) Engine.Step ();
		Assert.True (player.GetComponent<T> ().enabled);
		Engine.Step ();
		Assert.False (player.hasGravity);
	}

	[Fact]
	public void J19_TheLadderTakesThePlayerUpOntoTheLedge ()
	{
		Ledge ("Ladder", 1f);
		Attach<LadderMovement> ();
		Assert.Equal (2.6f, player.transform.position.z, 2); // on the ladder's line
		Engine.Step (25);
		Assert.InRange (player.transform.position.y, 2f, 3f); // climbing at half speed
		Engine.Step (40);
		Assert.True (player.isGrounded); // stepped off at the top onto the ledge
		Assert.Equal (4f, player.transform.position.y, 2);
		Assert.True (player.GetComponent<FreeMovementForceBased> ().enabled);
		Assert.True (player.hasGravity);
		input.SetAction ("Move Vertical", 0f);
		Input.SetAxis ("Vertical", 0f);
	}

	[Fact]
	public void J19_AClimbableWallIsClimbedAlongAndUp ()
	{
		Ledge ("Climbable", 20f);
		Attach<ClimbingMovement> ();
		Engine.Step (10);
		input.SetAction ("Move Vertical", 0f);
		Engine.Step (5);
		float y = player.transform.position.y;
		Vector3 side = Walk ("Move Horizontal", 1f, 25);
		Assert.True (Vector3.Dot (side, Vector3.right) > 0.99f); // along the wall
		Assert.Equal (y, player.transform.position.y, 2); // hanging on, no fall
		Assert.Equal (0f, player.transform.eulerAngles.y, 1); // facing the wall

		input.SetAction ("Move Vertical", 1f);
		Engine.Step (60);
		Assert.True (player.isGrounded); // up on top
		Assert.Equal (4f, player.transform.position.y, 2);
		Assert.True (player.GetComponent<FreeMovementForceBased> ().enabled);
		input.SetAction ("Move Vertical", 0f);
		Input.SetAxis ("Vertical", 0f);
	}
}
