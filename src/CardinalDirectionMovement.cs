/*
 * Moves the character along fixed world axes instead of camera-relative ones. Forward input maps
 * to +Z and lateral input to +X. The direction is pushed into the Character as a normalized force,
 * blended into currentMovement and used for facing, and then MovementBase adds jump, interact and
 * dash handling.
 */
using UnityEngine;
using Rewired;

public class CardinalDirectionMovement : MovementBase{
	public Transform SmashShockwave;
	public string SmashAnimation;
	public float SmashSpeed = 70.0f;
	public Transform SmashHitbox;
	bool Smashing;

	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<Character>();
		cam = Camera.main.transform;
	}

	public override void HandleMovement(){
		Vector3 moveDirection;
		moveDirection = new Vector3();
		//translate our movement relative to our current point of view
		moveDirection += checkForward() * Vector3.forward;
		moveDirection += checkLateral() * Vector3.right;

		// Normalizing keeps diagonals as strong as straight moves: (1,0,1) becomes about
		// (0.71,0,0.71).
		controller.AddForce(moveDirection.normalized);

		if(controller.isGrounded){
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.MOV_ACC * Time.deltaTime);
		} else {
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.AIR_ACC * Time.deltaTime);		
		}

		//face the way we're moving
		if(controller.CanAct()){
			transform.LookAt(transform.position + moveDirection);
		}

		base.HandleMovement();
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
