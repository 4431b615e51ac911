using UnityEngine;

/// <summary>Loads the start program's first level, as a player reaches it.</summary>
public abstract class LevelTest : GameTest
{
	protected Player player;
	protected Rewired.Player input;

	protected LevelTest ()
	{
		input = Rewired.ReInput.players.GetPlayer (0);
		Scenes.Register ();
		Engine.LoadScene ("Level1");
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
}
