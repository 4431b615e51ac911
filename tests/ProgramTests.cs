/*
 * Drives the game end to end through Program's text commands: each Run plays one command and
 * returns the game state as text, which the tests read for scene, health, ammo and items. The
 * first test goes from the start screen through loading into Level1; the second checks an unaimed
 * shot.
 */
using UnityEngine;
using Xunit;

public class ProgramTests : GameTest
{
	/// <summary>
	/// Program.Run takes the command as words, so "step 30" becomes the two arguments step and 30.
	/// </summary>
	static string Run (string command) { return Program.Run (command.Split (' ')); }

	[Fact]
	public void NewGameThroughTheLoadingScreenThenWalkPickUpAndShoot ()
	{
		Random.InitState (1);
		Scenes.Register ();
		Engine.LoadScene (0);
		Assert.StartsWith ("scene StartScreen", Program.State ());

		Assert.StartsWith ("scene LoadingScreen", Run ("click NewGame"));
		string state = "";
		// Capped at five steps, so a loading screen that never finishes fails the asserts below
		// instead of hanging.
		for (int i = 0; i < 5 && !state.StartsWith ("scene Level1"); i++) state = Run ("step 1"); // the frame that builds the level
		Assert.Contains ("ammo - items []", state); // the gun is set up in Start, a frame later
		state = Run ("step 1");
		Assert.Contains ("health 5/5", state);
		Assert.Contains ("ammo 20 items []", state);

		Run ("hold Move Vertical");
		Run ("step 30");
		Run ("release Move Vertical");
		Assert.True (Player.instance.position.z > 1.5f);
		Assert.Contains ("items [Apple x1]", Run ("press Interact"));

		Character enemy = Object.FindObjectOfType<EnemySoldier> ().character;
		Run ("hold Shoot"); // fires at the enemy in front as it strafes
		state = Run ("step 60");
		Run ("release Shoot");
		Assert.DoesNotContain ("ammo 20", state);
		Run ("step 30");
		Assert.True (enemy.HP.currentValue < enemy.HP.baseValue);
	}

	[Fact]
	public void AShotWithNothingLockedOnGoesWhereTheCameraAims ()
	{
		Scenes.Register ();
		Engine.LoadScene ("Level1");
		Run ("hold Move Horizontal"); // far aside, so the enemy is not in front
		Run ("step 120");
		Run ("release Move Horizontal");
		Run ("hold Move Vertical");
		Run ("step 5");
		Run ("release Move Vertical");
		Run ("step 60");
		Assert.False (Player.instance.GetComponent<LockOnTarget> ().hovering);
		Vector3 aim = Camera.main.transform.forward;
		Run ("press Shoot");
		Transform bullet = GameObject.Find ("Bullet(Clone)").transform;
		Vector3 from = bullet.position;
		Run ("step 3");
		Assert.True (Vector3.Angle (aim, bullet.position - from) < 5f);
	}
}
