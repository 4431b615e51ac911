using UnityEngine;

/// <summary>Loads the start program's dungeon, as a player reaches it.</summary>
public abstract class DungeonTest : GameTest
{
	protected Player player;
	protected Rewired.Player input;

	protected DungeonTest ()
	{
		input = Rewired.ReInput.players.GetPlayer (0);
		Scenes.Register ();
		Engine.LoadScene ("Dungeon");
		Engine.Step ();
		player = Player.instance.GetComponent<Player> ();
	}

	/// <summary>Presses an action for one frame, then lets it go.</summary>
	protected void Press (string action)
	{
		input.SetButton (action, true);
		Engine.Step ();
		input.SetButton (action, false);
		Engine.Step ();
	}

	/// <summary>Holds a stick action at value for some frames, then lets it go.</summary>
	protected void Walk (string action, float value, int frames)
	{
		input.SetAction (action, value);
		Engine.Step (frames);
		input.SetAction (action, 0f);
		Engine.Step (5);
	}

	/// <summary>A player's bullet flies from the player at a point.</summary>
	protected void Shoot (Vector3 at)
	{
		Engine.Build (() => {
			Projectile bullet = Scenes.Add<Projectile> (Scenes.Make ("Bullet", null, player.transform.position + Vector3.up), b => {
				b.damageLayers = 1 << Scenes.EnemyLayer; b.Damage = 1f; b.Thickness = 0.2f;
			});
			bullet.setTrajectory ((at - bullet.transform.position).normalized * 40f);
		});
		Engine.Step (20);
	}

	/// <summary>Reloads the scene the player is in through the loading screen.</summary>
	protected void Reload ()
	{
		GameManager.GoToLevel (GameManager.GetCurrentLevel ());
		Engine.Step (5);
		player = Player.instance.GetComponent<Player> ();
	}
}
