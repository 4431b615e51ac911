using UnityEngine;

/// <summary>Loads the start program's dungeon, as a player reaches it.</summary>
public abstract class DungeonTest : LevelTest
{
	protected DungeonTest () : base ("Dungeon") { }

	/// <summary>Reloads the scene the player is in through the loading screen.</summary>
	protected void Reload ()
	{
		GameManager.GoToLevel (GameManager.GetCurrentLevel ());
		Engine.Step (5);
		player = Player.instance.GetComponent<Player> ();
	}
}
