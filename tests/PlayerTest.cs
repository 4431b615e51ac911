using UnityEngine;

/// <summary>The first level with its soldier sent away, so that only the player's own moves count.</summary>
public abstract class PlayerTest : LevelTest
{
	protected PlayerTest ()
	{
		Object.Destroy (Object.FindObjectOfType<EnemySoldier> ().gameObject);
		Engine.Step ();
	}

	/// <summary>Holds an action at a value for some frames, then lets it go.</summary>
	protected void Hold (string action, float value, int frames)
	{
		input.SetAction (action, value);
		Engine.Step (frames);
		input.SetAction (action, 0f);
	}

	/// <summary>Puts the player somewhere, facing yaw degrees, and lets it settle.</summary>
	protected void Place (Vector3 position, float yaw)
	{
		player.transform.position = position;
		player.transform.rotation = Quaternion.Euler (0f, yaw, 0f);
		Engine.Step (2);
	}
}
