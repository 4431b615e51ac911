using UnityEngine;

/// <summary>The first level with its soldier sent away, so that only the player's own moves count.</summary>
public abstract class PlayerTest : LevelTest
{
	protected PlayerTest ()
	{
		Object.Destroy (Object.FindObjectOfType<EnemySoldier> ().gameObject);
		Engine.Step ();
	}

	/// <summary>Puts the player somewhere, facing yaw degrees, and lets it settle.</summary>
	protected void Place (Vector3 position, float yaw)
	{
		player.transform.position = position;
		player.transform.rotation = Quaternion.Euler (0f, yaw, 0f);
		Engine.Step (2);
	}
}
