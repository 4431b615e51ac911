using UnityEngine;

/// <summary>Loads one of the start program's levels, as a player reaches it.</summary>
public abstract class LevelTest : GameTest
{
	protected Player player;

	protected LevelTest () : this ("Level1") { }

	protected LevelTest (string scene)
	{
		Scenes.Register ();
		Engine.LoadScene (scene);
		Engine.Step ();
		player = Player.instance.GetComponent<Player> ();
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
}
