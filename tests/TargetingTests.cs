using UnityEngine;
using Xunit;

public class TargetingTests : LevelTest
{
	GameObject Target (string name, Vector3 position)
	{
		GameObject go = null;
		Engine.Build (() => go = Scenes.Box (name, position, Vector3.one, Scenes.EnemyLayer));
		return go;
	}

	[Fact]
	public void LockOnAndSoftTargeting ()
	{
		LockOnTarget lockOn = player.GetComponent<LockOnTarget> ();
		AutoTarget soft = player.GetComponent<AutoTarget> ();
		GameObject far = Target ("far", new Vector3 (0f, 1f, 12f));
		GameObject near = Target ("near", new Vector3 (1f, 1f, 6f));
		Target ("behind", new Vector3 (0f, 1f, -3f));
		Engine.Step ();

		// Not locked: the enemy in front is hovered, and it is the soft target.
		Assert.False (lockOn.targetting);
		Assert.True (lockOn.hovering);
		Assert.Same (lockOn.hoverTarget, soft.currentTarget);

		Press ("LockOn");
		Assert.True (lockOn.targetting);
		Assert.NotNull (lockOn.currentTarget);
		Assert.True (player.GetComponent<LockOnControls> ().enabled); // the lock-on controls take over
		Assert.False (lockOn.hovering);

		Press ("LockOn");
		Assert.False (lockOn.targetting);
		Assert.True (player.GetComponent<FreeMovementForceBased> ().enabled);

		Press ("LockOn");
		Transform locked = lockOn.currentTarget;
		Object.Destroy (locked.gameObject);
		Engine.Step (2);
		Assert.False (lockOn.targetting); // a lost target is let go

		Object.Destroy (far); Object.Destroy (near);
		Engine.Step (2);
		Assert.False (lockOn.targetting);
		Assert.Equal ("EnemySoldier", soft.currentTarget.name); // the level's soldier ahead, never the one behind
	}
}
