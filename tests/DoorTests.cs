/*
 * Drives the dungeon's doors: a key door that needs two keys, gates tied to enemies, and a switch
 * door. The checks cover colliders, animator states and sounds, and confirm that the opened state
 * survives a Reload of the level.
 */
using UnityEngine;
using Xunit;

public class DoorTests : DungeonTest
{
	[Fact]
	public void J43_DoorsAndGates ()
	{
		KeyDoor door = Object.FindObjectOfType<KeyDoor> ();
		Walk ("Move Vertical", 1f, 30); // picks up the key on the way, then stops at the door
		Assert.Equal (1, player.keys[0]);
		// The door's collider stops the walk just short of it, between z 2 and z 2.4.
		Assert.InRange (player.transform.position.z, 2f, 2.4f);
		Assert.Equal ("Locked", GameUIController.instance.HoverText.text);
		Press ("Interact");
		Assert.True (door.GetComponent<Collider> ().enabled); // one key is not enough

		// A second key for lock 0 is dropped onto the player, so the next steps collect it.
		Engine.Build (() => Scenes.BuildKey (player.transform.position + Vector3.up, 0));
		Engine.Step (2);
		Assert.Equal (2, player.keys[0]);
		Assert.Equal ("Press E to Unlock", GameUIController.instance.HoverText.text);
		Press ("Interact");
		Assert.False (door.GetComponent<Collider> ().enabled);
		Assert.Equal ("Open", door.GetComponent<Animator> ().CurrentState);
		Assert.Equal ("DoorOpen", door.GetComponent<AudioSource> ().Played[0].name);
		Assert.Equal (0, player.keys[0]); // the door took its keys
		Walk ("Move Vertical", 1f, 40);
		Assert.True (player.transform.position.z > 4f); // through the doorway

		// After Reload the door is found again, so the checks run on the object in the rebuilt
		// scene.
		Reload ();
		Assert.Equal ("Dungeon", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		door = Object.FindObjectOfType<KeyDoor> ();
		Assert.False (door.GetComponent<Collider> ().enabled); // still open
		Assert.Equal ("Open", door.GetComponent<Animator> ().CurrentState);
	}

	[Fact]
	public void GatesOpenOnceTheirEnemiesAreDead ()
	{
		GameObject gate = null, bossGate = null;
		AIController guard = null;
		Engine.Build (() => {
			// A StartDelay of 100 holds the guard while it is shot three times.
			guard = Scenes.BuildEnemy<EnemySoldier> (new Vector3 (-10f, 0f, 10f), fill: s => s.StartDelay = 100f);
			// One gate watches enemies under Scenes.EnemyGateID; the other is a boss gate tied to
			// the guard itself.
			gate = TestScenes.BuildEnemyGate (new Vector3 (-4f, 1.5f, 8f), Scenes.EnemyGateID).gameObject;
			bossGate = TestScenes.BuildBossGate (new Vector3 (4f, 1.5f, 8f), guard).gameObject;
		});
		Engine.Step (2);
		Assert.True (gate.GetComponent<Collider> ().enabled);
		Assert.Equal ("Close", gate.GetComponent<Animator> ().CurrentState);
		Assert.True (bossGate.GetComponent<Collider> ().enabled);
		Assert.Empty (bossGate.GetComponent<AudioSource> ().Played); // shut from the start: no sound

		for (int i = 0; i < 3; i++) Shoot (guard.transform.position + Vector3.up);
		Engine.Step (20);
		Assert.True (guard == null); // shot dead

		Assert.False (gate.GetComponent<Collider> ().enabled);
		Assert.Equal ("Open", gate.GetComponent<Animator> ().CurrentState);
		Assert.Null (gate.GetComponent<EnemyGate> ()); // done with watching
		// Opening records flag 0 under the gate's ID as TRUE.
		Assert.Equal (FLAGSTATE.TRUE, GameManager.GetFlag (Scenes.EnemyGateID, 0));
		Assert.False (bossGate.GetComponent<Collider> ().enabled);
		Assert.Equal ("Open", bossGate.GetComponent<Animator> ().CurrentState);
		Assert.Single (bossGate.GetComponent<AudioSource> ().Played); // heard once, as it opened
	}

	[Fact]
	public void ASwitchUnlocksItsDoorForGood ()
	{
		ButtonUnlockDoor door = Object.FindObjectOfType<ButtonUnlockDoor> ();
		Assert.True (door.CollisionObject.GetComponent<Collider> ().enabled);
		Walk ("Move Vertical", -1f, 30); // south, up to the switch
		Assert.Equal ("Activate", GameUIController.instance.HoverText.text);
		Press ("Interact");
		Assert.Equal ("SwitchChangeDown", Object.FindObjectOfType<ActivateSwitch> ().GetComponent<Animator> ().CurrentState);
		Assert.False (door.CollisionObject.GetComponent<Collider> ().enabled);
		Assert.Equal ("Open", door.GetComponent<Animator> ().CurrentState);

		// After Reload the switch comes back already down with an empty hover text.
		Reload ();
		door = Object.FindObjectOfType<ButtonUnlockDoor> ();
		Assert.False (door.CollisionObject.GetComponent<Collider> ().enabled);
		ActivateSwitch lever = Object.FindObjectOfType<ActivateSwitch> ();
		Assert.Equal ("SwitchDown", lever.GetComponent<Animator> ().CurrentState);
		Assert.Equal (string.Empty, lever.hoverText);
	}
}
