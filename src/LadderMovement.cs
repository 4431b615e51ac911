/*
 * Locks the character to a ladder set through SetLadder. Each frame it is snapped in front of the
 * ladder, turned to face it and moved only vertically by forward input, at half MOVE_MAX_SPEED by
 * default. Gravity stays off until the component is disabled.
 */
using UnityEngine;
using Rewired;

public class LadderMovement : MovementBase {
	public Transform Ladder;
	public float LadderMovementModifier = 0.5f;
	public float LadderOffset = 0.4f;

	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<Character>();
		cam = Camera.main.transform;
	}
	
// Update is called once per frame
	public override void HandleMovement () {
		Vector3 moveDirection;
		moveDirection = new Vector3();

		// Keeps the character's own height but takes the ladder's X and Z plus 0.4 units along the
		// ladder's forward axis by default, so any sideways drift is cancelled every frame.
		controller.transform.position = new Vector3(Ladder.transform.position.x, controller.transform.position.y, Ladder.transform.position.z) + Ladder.transform.forward * LadderOffset;

		//lookat Ladder
		controller.transform.LookAt(new Vector3(Ladder.transform.position.x, controller.transform.position.y, Ladder.transform.position.z));
		
		//only allow vertical motion
		moveDirection += checkForward() * Vector3.up;

		//set the forward speed
		controller.SetVerticalSpeed(checkForward() * -controller.MOVE_MAX_SPEED * LadderMovementModifier);

		controller.hasGravity = false;
		
		if(controller.isGrounded){
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.MOV_ACC * Time.deltaTime);
		} else {
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.AIR_ACC * Time.deltaTime);		
		}

		base.HandleMovement();
	}

	public void SetLadder(Transform ladder){
		Ladder = ladder;
	}

	public void OnDisable(){
		controller.hasGravity = true;
		controller.SetMovement(Vector3.zero);
		controller.SetVerticalSpeed(0);
	}
	
	void setCamera(Transform cam){
		this.cam = cam;
	}
}
