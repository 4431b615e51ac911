/*
 * These tests drive the player in the first level through simulated input and step the engine
 * frame by frame, then check position, speed and movement flags. The Jump helper holds the button
 * for a set number of frames and returns the peak height, so held and tapped jumps can be
 * compared. Some tests add scenery through Engine.Build before stepping: a wall, a moving platform
 * with one waypoint, and a damaging trigger. Each assertion depends on how many frames have been
 * stepped before it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>J14: the player's movement physics in the first level.</summary>
public class MovementTests : PlayerTest
{
	/// <summary>Runs frames while jump is held and returns the highest point reached.</summary>
	float Jump (int held, int frames = 80)
	{
		// Starting from the current height means a jump that never rises returns the starting
		// height, not zero.
		float top = player.transform.position.y;
		input.SetButton ("Jump", true);
		for (int i = 0; i < frames; i++)
		{
			// The button goes down before step 0 and is released before step `held`, so held 1
			// keeps jump down for exactly one frame and held 40 for forty.
			if (i == held) input.SetButton ("Jump", false);
			Engine.Step ();
			top = Mathf.Max (top, player.transform.position.y);
		}
		// This releases the button even when `held` is at least `frames`, so the next call or test
		// starts with jump up.
		input.SetButton ("Jump", false);
		return top;
	}

	[Fact]
	public void J14_AHeldJumpGoesHigherThanATapAndBothLand ()
	{
		Hold ("Move Horizontal", -1f, 30); // west, away from the apple in front
		Engine.Step (30);
		Assert.True (player.transform.position.x < -3f);
		Assert.Equal (0f, player.WalkMovement.magnitude); // friction stopped the walk

		// Landing is checked right after this call, so the 80 default frames must cover the whole
		// rise and fall.
		float high = Jump (held: 40);
		Assert.True (player.isGrounded);
		Assert.Equal (0f, player.transform.position.y, 2);
		float low = Jump (held: 1);
		Assert.True (player.isGrounded);
		Assert.True (high > 3f, "held jump reached " + high);
		Assert.True (low < high / 2f, "tapped jump reached " + low);
	}

	[Fact]
	public void J14_ASecondPressInTheAirJumpsAgainOnlyOnce ()
	{
		Place (new Vector3 (-10f, 0f, 0f), 270f);
		Press ("Jump");
		Engine.Step (5);
		// Sampled five frames into the first jump, while the player is still moving upward.
		float before = player.verticalSpeed;
		Press ("Jump");
		Assert.True (player.doubleJumpUsed);
		Assert.True (player.verticalSpeed < before - 5f); // pushed upward again (up is negative)
		float second = player.verticalSpeed;
		Press ("Jump");
		Assert.True (player.verticalSpeed > second); // a third press does nothing: gravity wins
		Engine.Step (60);
		Assert.True (player.isGrounded);
		Assert.False (player.doubleJumpUsed); // landing gives it back
	}

	[Fact]
	public void J14_TouchingAWallInTheAirStopsTheFallAndAJumpThereKicksOff ()
	{
		Engine.Build (() => Scenes.Box ("Wall", new Vector3 (-20f, 3f, 0f), new Vector3 (1f, 6f, 10f), Scenes.SolidLayer));
		Place (new Vector3 (-17f, 0f, 0f), 270f);
		input.SetAction ("Move Horizontal", -1f); // into the wall
		input.SetButton ("Jump", true);
		bool touched = false;
		// The loop stops on the first frame where the player is both against the wall and
		// airborne, with a limit of 40 frames.
		for (int i = 0; i < 40 && !touched; i++)
		{
			Engine.Step ();
			touched = player.againstWall && !player.isGrounded;
		}
		input.SetButton ("Jump", false);
		Assert.True (touched);
		// The limit allows one frame of WallGrav after the reset, plus 0.01 of slack.
		Assert.True (Mathf.Abs (player.verticalSpeed) <= player.WallGrav * Time.deltaTime + 0.01f); // the fall speed was reset
		Engine.Step ();

		Press ("Jump");
		input.SetAction ("Move Horizontal", 0f);
		// The wall is at x = -20 and the player is east of it, so a positive x means the kick
		// pushed away from the wall.
		Assert.True (player.WalkMovement.x > 20f); // kicked off, away from the wall
		Engine.Step (10);
		Assert.True (player.transform.position.x > -17f);
		Assert.False (player.isGrounded);
	}

	[Fact]
	public void J14_AMovingPlatformCarriesThePlayerStandingOnIt ()
	{
		GameObject platform = null;
		Engine.Build (() => {
			platform = Scenes.Box ("Platform", new Vector3 (10f, 0.5f, -10f), new Vector3 (4f, 1f, 4f), Scenes.SolidLayer);
			platform.tag = "MovingPlatform";
			Transform end = Scenes.Make ("End", null, new Vector3 (10f, 0.5f, -4f)).transform;
			Scenes.Add<WaypointSystem> (platform, w => w.Waypoints = new List<Transform> { end });
			Scenes.Add<MovingPlatform> (platform, m => m.Speed = 2);
		});
		Place (new Vector3 (10f, 1f, -10f), 0f);
		Engine.Step (50);
		Assert.True (platform.transform.position.z > -8.5f);
		// The platform moves from z = -10 toward z = -4, and the player must stay within 0.1 of
		// its centre.
		Assert.InRange (player.transform.position.z - platform.transform.position.z, -0.1f, 0.1f); // went along
		Assert.Equal (1f, player.transform.position.y, 1);
	}

	[Fact]
	public void J14_AHitKnocksThePlayerAwayUntilFrictionStopsIt ()
	{
		Place (new Vector3 (-10f, 0f, 0f), 0f);
		Engine.Build (() => {
			GameObject blade = Scenes.Make ("Blade", null, new Vector3 (-11f, 1f, 0f));
			Scenes.Add<Rigidbody> (blade, r => r.isKinematic = true);
			Scenes.Add<SphereCollider> (blade, c => { c.isTrigger = true; c.radius = 0.5f; });
			Scenes.Add<DamageHitbox> (blade, d => { d.damageLayers = 1 << Scenes.PlayerLayer; d.KnockbackAmt = 20f; d.Lifetime = 0.05f; });
		});
		Engine.Step (2);
		Assert.Equal (4f, player.HP.currentValue);
		Assert.True (player.Knockback.x > 0f);
		Engine.Step (60);
		Assert.Equal (Vector3.zero, player.Knockback);
		float x = player.transform.position.x;
		Assert.True (x > -9f); // pushed east, away from the blade
		Engine.Step (10);
		// The same x ten frames later shows that friction has fully stopped the drift.
		Assert.Equal (x, player.transform.position.x);
	}

	[Fact]
	public void J14_ALungeLastsItsWholeEnvelope ()
	{
		// The pistol's attack lunges: 10 units a second for 0.2 s, then slows at 50 a second²:
		// 2 + 1 units in all.
		player.GetComponent<WeaponSwitcher> ().CurrentGun.Attack.AttackMovement = new MovementEnvelope (10f, 0.2f, 50f);
		Place (new Vector3 (-10f, 0f, 0f), 270f);
		input.SetButton ("Shoot", true);
		Engine.Step ();
		input.SetButton ("Shoot", false);
		Engine.Step (40);
		// Braking from 10 at 50 units/s² covers 10²/(2·50) = 1 unit, giving -10 - 3 = -13. The
		// range leaves room for whole-frame steps.
		Assert.InRange (player.transform.position.x, -13.5f, -12.7f);
	}

	[Fact]
	public void J14_ASpeedItemRaisesTheTopSpeedByItsFactorOnce ()
	{
		ItemBase coffee = ScriptableObject.CreateInstance<ItemBase> ();
		coffee.Properties.Add (new ItemProperty { Type = ItemPropertyType.SPEED, Value = 1.5f, Duration = 5f });
		player.ApplyItem (coffee);
		Place (new Vector3 (10f, 0f, 0f), 270f);
		input.SetAction ("Move Horizontal", -1f);
		Engine.Step (60);
		// After 60 frames of walking the player is at top speed, so the single next frame measures
		// the boosted speed.
		float x = player.transform.position.x;
		Engine.Step ();
		input.SetAction ("Move Horizontal", 0f);
		Assert.Equal ((15f - player.MOV_FRIC * Time.deltaTime) * Time.deltaTime, x - player.transform.position.x, 3); // 1.5 times the top speed of 10, less a frame's friction
	}
}
