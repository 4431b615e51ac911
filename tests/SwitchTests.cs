/*
 * Checks switches and what answers them in the dungeon scene: a pulled switch sets a global flag
 * that opens a door, lights a lamp and changes a sign, and the flagged poses survive a reload. A
 * door with no sounds still opens and closes once per flag change, and a pressure plate and a shot
 * target each open their own door.
 */
using UnityEngine;
using Xunit;

public class SwitchTests : DungeonTest
{
	[Fact]
	public void J44_SwitchesAndFlagDrivenObjects ()
	{
		// The door, railing and lamp are checked unflagged first, so the asserts after the press
		// show a change and not a starting pose.
		FlagDoor door = Object.FindObjectOfType<FlagDoor> ();
		Assert.True (door.CollisionObject.GetComponent<Collider> ().enabled);
		Assert.Equal ("Closed", door.GetComponent<Animator> ().CurrentState);
		Assert.Null (GameObject.Find ("BridgeRailing"));
		Assert.Null (GameObject.Find ("Lamp"));

		Walk ("Move Horizontal", 1f, 30); // east, up to the switch
		Assert.Equal ("Pull", GameUIController.instance.HoverText.text);
		Press ("Interact");
		Assert.True (GameManager.GetGlobalFlag (GlobalFlag.BossHallway));
		Assert.Equal ("SwitchChangeDown", Object.FindObjectOfType<FlagSwitch> ().GetComponent<Animator> ().CurrentState);
		Assert.NotNull (GameObject.Find ("Lamp"));
		Assert.False (door.CollisionObject.GetComponent<Collider> ().enabled);
		Assert.Equal ("Open", door.GetComponent<Animator> ().CurrentState);
		Assert.Equal ("SignOn", GameObject.Find ("HallwaySign").GetComponent<Renderer> ().sharedMaterial.name);

		Reload (); // the flag holds: what it drives starts in its flagged pose
		Assert.NotNull (GameObject.Find ("BridgeRailing"));
		Assert.Equal ("Lowered", GameObject.Find ("Bridge").GetComponent<Animator> ().CurrentState);
		// Opened and SwitchDown, not Open and SwitchChangeDown: a reloaded scene starts at the end
		// of each transition.
		Assert.Equal ("Opened", Object.FindObjectOfType<FlagDoor> ().GetComponent<Animator> ().CurrentState);
		Assert.Equal ("SwitchDown", Object.FindObjectOfType<FlagSwitch> ().GetComponent<Animator> ().CurrentState);
	}

	[Fact]
	public void AFlagDoorWithNoSoundsStillSettlesOpenAndClosed ()
	{
		FlagDoor door = null;
		Engine.Build (() => door = Scenes.BuildFlagDoor (new Vector3 (-6f, 1.5f, 6f), GlobalFlag.Boss1Defeated));
		// Both sounds are null here, so opening and closing must not depend on a clip being set.
		door.OpenSound = door.CloseSound = null;
		Animator animator = door.GetComponent<Animator> ();
		// One frame first, so the door has run with the flag unset before it is raised.
		Engine.Step (1);
		GameManager.SetGlobalFlag (GlobalFlag.Boss1Defeated, true);
		Engine.Step (5);
		Assert.True (door.Opened);
		Assert.Single (animator.History, "Open"); // played once, not restarted every frame
		GameManager.SetGlobalFlag (GlobalFlag.Boss1Defeated, false);
		Engine.Step (5);
		Assert.False (door.Opened);
		Assert.Single (animator.History, "Close");
	}

	[Fact]
	public void PlatesAndTargetsPassTheirUseOn ()
	{
		Door plateDoor = null, shotDoor = null;
		ShootButton target = null;
		Engine.Build (() => {
			plateDoor = Scenes.BuildDoor (new Vector3 (8f, 1.5f, 8f), 103);
			GameObject relay = Scenes.Make ("Relay");
			// The plate does not open the door directly: it uses this relay button, whose target
			// is the door.
			InteractiveButton button = Scenes.Add<InteractiveButton> (relay, b => b.target = plateDoor);
			TestScenes.BuildPressurePlate (new Vector3 (0f, 0.1f, 1.5f), button);
			shotDoor = Scenes.BuildDoor (new Vector3 (-8f, 1.5f, 8f), 104);
			target = TestScenes.BuildShootButton (new Vector3 (-5f, 1f, 5f), shotDoor);
		});
		Walk ("Move Vertical", 1f, 20); // onto the plate
		Assert.Equal ("Push", Object.FindObjectOfType<PressureButton> ().GetComponent<Animator> ().CurrentState);
		Assert.False (plateDoor.GetComponent<Collider> ().enabled);
		Assert.False (plateDoor.GetComponent<Renderer> ().enabled);
		Assert.Equal ("OpenIn", plateDoor.GetComponent<Animator> ().CurrentState);

		GameObject button = target.gameObject;
		Shoot (button.transform.position);
		Assert.False (shotDoor.GetComponent<Collider> ().enabled);
		Assert.Equal (Color.green, button.GetComponent<Renderer> ().sharedMaterial.color);
		Assert.Null (button.GetComponent<ShootButton> ()); // it answers only the first shot
	}
}
