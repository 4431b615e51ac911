/*
 * Drives the player through its first-level actions by placing it, pressing or holding inputs and
 * stepping the engine a set number of frames. After each run it checks position, animation state,
 * components and inventory. Each test first builds the extra objects it needs inside Engine.Build,
 * such as walls, pits, blocks, crates or targets. It relies on PlayerTest's player, input, Place,
 * Press and Hold. Tests that end in a restart fetch Player.instance again after a long run of
 * frames and compare the result with the old player reference.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>J20–J23: dash, hunger and pits, push blocks, interaction, in the first level.</summary>
public class ActionTests : PlayerTest
{
	/// <summary>
	/// Reads the state of the first Animator among the player's children anew on each use, so it
	/// reflects the latest step.
	/// </summary>
	string Animation { get { return player.GetComponentInChildren<Animator> ().CurrentState; } }

	[Fact]
	public void J20_ADashShootsAheadAndABumpIntoAWallKnocksBack ()
	{
		// Facing 90° points the player along +x, so the dash runs east from x = -10.
		Place (new Vector3 (-10f, 0f, -10f), 90f);
		Press ("Dash");
		Assert.True (player.InAction);
		Assert.Equal ("Dash", Animation);
		// At 0.02 s a frame, 40 steps is 0.8 s. Half a second at 40 a second covers about 20
		// units, from -10 to roughly 10, plus the slide, hence the 9 to 13 window.
		Engine.Step (40);
		Assert.False (player.InAction);
		Assert.InRange (player.transform.position.x, 9f, 13f); // 40 a second for half a second, then a short slide
		Assert.Equal (-10f, player.transform.position.z, 2);

		// One unit wide and centred at x = 20, the wall's near face is at 19.5, so a dash from 16
		// meets it within the five frames stepped.
		Engine.Build (() => Scenes.Box ("Wall", new Vector3 (20f, 2f, -10f), new Vector3 (1f, 4f, 10f), Scenes.SolidLayer));
		Place (new Vector3 (16f, 0f, -10f), 90f);
		Press ("Dash");
		Engine.Step (5);
		Assert.False (player.InAction); // stopped by the wall
		Assert.Equal ("Idle", Animation);
		Assert.True (player.Knockback.x < -5f); // thrown back
		Engine.Step (30);
		// Once the knockback settles, the player ends up near its starting x of 16, never past the
		// wall.
		Assert.InRange (player.transform.position.x, 15f, 18.5f);
	}

	[Fact]
	public void J21_HungerSlowsTiresAndStarves ()
	{
		float energy = player.Energy.currentValue;
		Engine.Step (50);
		// Fifty frames is one second, so the drop should equal EnergyLossRate to one decimal
		// place.
		Assert.Equal (energy - player.EnergyLossRate, player.Energy.currentValue, 1); // a second's drain

		// One below HungerLevel puts the player into the hungry state that the rest of this test
		// relies on.
		player.Energy.currentValue = player.HungerLevel - 1;
		Place (new Vector3 (-20f, 0f, -10f), 90f);
		input.SetAction ("Move Horizontal", 1f);
		Engine.Step (40);
		// Hungry walking tops out at 60% of MOVE_MAX_SPEED.
		Assert.Equal (player.MOVE_MAX_SPEED * 0.6f, player.WalkMovement.magnitude, 1); // slowed
		input.SetAction ("Move Horizontal", 0f);
		Engine.Step (30);
		Press ("Dash");
		Engine.Step (40);
		Assert.Equal ("Tired", Animation); // worn out by the dash
		Assert.False (player.CanAct ());
		float x = player.transform.position.x;
		Hold ("Move Horizontal", 1f, 30);
		Assert.Equal (x, player.transform.position.x); // can't move while tired
		Engine.Step (40);

		// A sliver of energy that one frame's drain empties, so the hunger death shows after a
		// single step.
		player.Energy.currentValue = 0.01f;
		Engine.Step ();
		Assert.Equal ("DeathHunger", Animation);
		Assert.False (player.enabled);
		Assert.NotNull (player.GetComponent<GameOverTimer> ());
		// Two hundred frames is four seconds, time for the GameOverTimer to restart the level.
		Engine.Step (200);
		Player again = Player.instance.GetComponent<Player> ();
		Assert.NotEqual (player, again); // the level started over
		Assert.Equal (Vector3.zero, again.transform.position);
	}

	[Fact]
	public void J21_APitDropsThePlayerAndTheLevelStartsOver ()
	{
		// The trigger box spans z 3 to 5 and is tagged Pit, so walking north from z = 0 enters it.
		Engine.Build (() => Scenes.Box ("Pit", new Vector3 (-10f, 0.5f, 4f), new Vector3 (4f, 1f, 2f), 0, trigger: true).tag = "Pit");
		Place (new Vector3 (-10f, 0f, 0f), 0f);
		input.SetAction ("Move Vertical", 1f);
		Engine.Step (30);
		input.SetAction ("Move Vertical", 0f);
		Assert.True (player.Falling);
		Assert.True (player.Dying);
		Assert.Equal ("Fall", Animation);
		Assert.False (player.enabled);
		Engine.Step (200);
		Player again = Player.instance.GetComponent<Player> ();
		Assert.NotEqual (player, again);
		Assert.Equal (Vector3.zero, again.transform.position);
		// The one death counted is this fall.
		Assert.Equal (1, GameManager.Deaths);
	}

	[Fact]
	public void J22_APushBlockMovesWithThePlayerUntilLetGo ()
	{
		GameObject block = null;
		Engine.Build (() => {
			block = Scenes.Box ("Block", new Vector3 (-10f, 1f, 4f), new Vector3 (2f, 2f, 2f), Scenes.SolidLayer);
			block.tag = "Push";
			Scenes.Add<Rigidbody> (block, r => r.isKinematic = true);
			Scenes.Add<AudioSource> (block, a => a.clip = new AudioClip { name = "Scrape" });
			GameObject visual = Scenes.Make ("Visual", block.transform);
			Scenes.Add<PushBlock> (block, b => { b.PushEffect = Scenes.Add<ParticleSystem> (Scenes.Make ("Dust", block.transform)); b.VisualObject = visual.transform; b.MoveSpeed = 3f; });
		});
		Place (new Vector3 (-10f, 0f, 0f), 0f);
		input.SetAction ("Move Vertical", 1f);
		// Steps one frame at a time, at most 40, and stops as soon as the player is parented, so
		// the grab is seen on the frame it happens.
		for (int i = 0; i < 40 && player.transform.parent == null; i++) Engine.Step ();
		Assert.Equal (block.transform, player.transform.parent); // walked into it and took hold
		Assert.True (player.GetComponent<ControlSwitcher> ().OutsideControl);
		Assert.False (player.GetComponent<FreeMovementForceBased> ().enabled);
		// The gap is taken when the grab happens, and it must be the same after the push, showing
		// the player moves as the block's child.
		float gap = block.transform.position.z - player.transform.position.z;
		Engine.Step (50);
		input.SetAction ("Move Vertical", 0f);
		// Starting from z = 4 and moving at MoveSpeed 3 for 50 frames, the block ends at about z =
		// 7.
		Assert.InRange (block.transform.position.z, 6.5f, 7.5f); // 3 a second for a second
		Assert.Equal (gap, block.transform.position.z - player.transform.position.z, 2);
		Assert.True (block.GetComponent<AudioSource> ().isPlaying);

		// Interact while holding lets go. The parent clears at once, but free movement is only
		// enabled again after the next frame.
		Press ("Interact");
		Assert.Null (player.transform.parent); // let go
		Assert.True (block.GetComponent<Rigidbody> ().isKinematic);
		Engine.Step ();
		Assert.True (player.GetComponent<FreeMovementForceBased> ().enabled);
		float z = block.transform.position.z;
		// Walking south after letting go leaves the block exactly where it stopped.
		Hold ("Move Vertical", -1f, 20);
		Assert.True (player.transform.position.z < z - 3f);
		Assert.Equal (z, block.transform.position.z);
	}

	[Fact]
	public void J23_NearTheAppleItsHoverTextShowsAndInteractPicksItUp ()
	{
		// The hover text starts empty. The loop below walks north for at most 30 frames, until
		// something in reach fills it.
		Text hover = GameUIController.instance.HoverText;
		Assert.Equal ("", hover.text);
		input.SetAction ("Move Vertical", 1f);
		for (int i = 0; i < 30 && hover.text == ""; i++) Engine.Step ();
		input.SetAction ("Move Vertical", 0f);
		Assert.Equal ("Pick Up Apple", hover.text);
		Assert.True (player.onInteractive);

		Press ("Interact");
		Inventory inventory = player.GetComponent<Inventory> ();
		Assert.Equal ("Apple", inventory.ItemList[0].Item.Name);
		// Once the apple is taken, no ItemPickup is left in the scene.
		Assert.Null (Object.FindObjectOfType<ItemPickup> ());
		Assert.Equal ("", hover.text); // nothing in reach any more
	}

	[Fact]
	public void J23_ACrateIsPickedUpHeldWhileWalkingAndThrownForwardOrAtTheLockedOnTarget ()
	{
		// Two crates are built. The first, beside the start, is carried and thrown. The one at x =
		// 10 is thrown later at the locked-on target.
		HoldableObject crate = Crate (new Vector3 (-10f, 0.25f, -8f)), other = Crate (new Vector3 (10f, 0.25f, -8f));
		Place (new Vector3 (-10f, 0f, -10f), 0f);
		Assert.Equal ("Pick Up Crate", GameUIController.instance.HoverText.text);
		Press ("Interact");
		Assert.True (player.IsHolding ());
		Hold ("Move Horizontal", 1f, 20); // carried overhead
		Assert.True (player.transform.position.x > -9f);
		// Exact equality: while held, the crate sits on GrabPoint.
		Assert.True (crate.transform.position == player.GrabPoint.position);

		Press ("Interact"); // thrown the way the player faces
		Assert.False (player.IsHolding ());
		// The release point is recorded so that the flight over the next three frames can be
		// measured from it.
		Vector3 from = player.GrabPoint.position;
		Engine.Step (3);
		Vector3 flown = crate.transform.position - from;
		// Only the horizontal part of the flight is compared with the facing, within 5°, and the
		// crate must have covered more than 5 units in three frames.
		Assert.True (Vector3.Angle (player.transform.forward, new Vector3 (flown.x, 0f, flown.z)) < 5f && flown.magnitude > 5f);

		// With the first crate thrown, Interact now reaches the apple near the origin.
		Place (new Vector3 (0f, 0f, 1f), 0f); // then another interactive: the level's apple
		Press ("Interact");
		Assert.Equal ("Apple", player.GetComponent<Inventory> ().ItemList[0].Item.Name);

		Transform target = null;
		// The target is put on EnemyLayer so that lock-on can pick it. It stands north of the
		// second crate.
		Engine.Build (() => target = Scenes.Box ("Target", new Vector3 (10f, 1f, 4f), Vector3.one, Scenes.EnemyLayer).transform);
		Place (new Vector3 (10f, 0f, -10f), 0f);
		// The first Interact picks up the second crate, and LockOn then takes the target.
		Press ("Interact");
		Press ("LockOn");
		Assert.True (player.GetComponent<LockOnTarget> ().targetting);
		// At 90° the player faces east, away from the target to the north, so the throw's
		// direction can only come from the lock-on.
		Place (player.transform.position, 90f); // turned away, it still throws at the target
		// While locked on, Shoot throws the held crate rather than Interact.
		input.SetButton ("Shoot", true);
		Engine.Step ();
		input.SetButton ("Shoot", false);
		Assert.False (player.IsHolding ());
		Vector3 velocity = other.GetComponent<Rigidbody> ().velocity;
		Assert.True (Vector3.Angle (target.position - other.transform.position, velocity) < 10f);
	}

	/// <summary>
	/// Builds a half-unit crate tagged Interactive with a Rigidbody and a HoldableObject. It
	/// returns the component so tests can reach the crate's transform and body.
	/// </summary>
	HoldableObject Crate (Vector3 position)
	{
		HoldableObject crate = null;
		Engine.Build (() => {
			GameObject go = Scenes.Box ("Crate", position, Vector3.one * 0.5f, 0);
			go.tag = "Interactive";
			Scenes.Add<Rigidbody> (go);
			crate = Scenes.Add<HoldableObject> (go, h => h.hoverText = "Pick Up Crate");
		});
		return crate;
	}
}
