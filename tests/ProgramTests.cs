using UnityEngine;
using Xunit;

public class ProgramTests : GameTest
{
	static string Run (string command) { return Program.Run (command.Split (' ')); }

	[Fact]
	public void NewGameThroughTheLoadingScreenThenWalkPickUpAndShoot ()
	{
		Random.InitState (1);
		Scenes.Register ();
		Engine.LoadScene (0);
		Assert.StartsWith ("scene StartScreen", Program.State ());

		Assert.StartsWith ("scene LoadingScreen", Run ("click NewGame"));
		string state = Run ("step 5");
		Assert.StartsWith ("scene Level1", state);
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
}
