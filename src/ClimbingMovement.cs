/*
 * Handles climbing a wall set through SetWall: the character faces the wall, lateral input slides
 * it along the wall, forward input sets vertical speed directly, and gravity stays off while this
 * is enabled.
 */
using UnityEngine;
using Rewired;

public class ClimbingMovement : MovementBase {
	public Transform Wall;
	public float LadderMovementModifier = 0.5f;

	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<Character>();
		cam = Camera.main.transform;
	}
	
	public override void HandleMovement(){
		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		//lookat Ladder
		controller.transform.LookAt(transform.position - Wall.forward);
		
		// Negated Wall.right is the character's own right, because the LookAt above turns it to
		// face along -Wall.forward.
		moveDirection += checkLateral() * -Wall.right;
		
		//set the forward speed
		controller.SetVerticalSpeed(checkForward() * -controller.MOVE_MAX_SPEED * LadderMovementModifier);
		
		controller.AddForce(moveDirection);
		
		controller.hasGravity = false;
		
		
		if(controller.isGrounded){
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.MOV_ACC * Time.deltaTime);
		} else {
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.AIR_ACC * Time.deltaTime);		
		}

		base.HandleMovement();
	}

	public void SetWall(Transform wall){
		Wall = wall;
	}
	
	/// <summary>
	/// Restores gravity and clears all motion when ControlSwitcher enables another controller.
	/// </summary>
	public void OnDisable(){
		controller.hasGravity = true;
		controller.SetMovement(Vector3.zero);
		controller.SetVerticalSpeed(0);
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
