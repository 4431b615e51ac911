using UnityEngine;
using Xunit;

public class ElevatorTests : DungeonTest
{
	[Fact]
	public void J45_Elevator ()
	{
		ElevatorOperation lift = Object.FindObjectOfType<ElevatorOperation> ();
		Walk ("Move Horizontal", -1f, 40); // west, up to the closed entrance
		Assert.InRange (player.transform.position.x, -4.3f, -3.3f);
		Assert.Equal ("Call", GameUIController.instance.HoverText.text);
		Press ("Interact");
		Assert.Equal (ElevatorState.CALLING, lift.State);
		Engine.Step (50); // one second to arrive
		Assert.Equal (ElevatorState.OPENING, lift.State);
		Engine.Step (26); // half a second to open
		Assert.Equal (ElevatorState.OPEN, lift.State);
		Assert.False (lift.SolidCollider.gameObject.activeSelf);
		Assert.True (lift.LeftDoor.position == lift.LeftDoorStart + lift.LeftDoor.right * 6f);

		input.SetAction ("Move Horizontal", -1f); // in
		Engine.Step (20);
		input.SetAction ("Move Horizontal", 0f);
		Assert.Equal (ElevatorState.CLOSING, lift.State);
		Engine.Step (25);
		Assert.Equal (ElevatorState.CLOSED, lift.State);
		Assert.True (player.transform.position == lift.Target.position);
		Assert.True (lift.LeftDoor.position == lift.LeftDoorStart);

		// Back at the call panel, the elevator comes and opens again; its inside trigger has switched
		// itself off after the first ride, so there is no second ride to test.
		player.transform.position = new Vector3 (-4.25f, 0f, 0f);
		Engine.Step (2);
		Press ("Interact");
		Engine.Step (80);
		Assert.Equal (ElevatorState.OPEN, lift.State);
		Assert.False (lift.GetComponentInChildren<ElevatorTrigger> (true).gameObject.activeSelf);
	}
}
