/*
 * Moves the character relative to the camera. MovementBase's jump, interact and dash handling runs
 * first. The input then becomes a target velocity on the camera's flattened axes at
 * MOVE_MAX_SPEED, eased toward from the Character's walk movement and written back with
 * SetMovement.
 */
using UnityEngine;
using Rewired;

public class FreeMovementControls : MovementBase {

	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<Character>();
		cam = Camera.main.transform;
		
	}
	
	// Update is called once per frame
	public override void HandleMovement () {
		base.HandleMovement();
		CameraBase camBase = cam.GetComponent<CameraBase>();

		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		currentMovement = controller.WalkMovement;
		//translate our movement relative to our current point of view
		Vector2 inputDirection = new Vector2(checkLateral(), checkForward()).normalized;
		// The input pair was normalized, so any tilt past the dead zone gives full MOVE_MAX_SPEED;
		// (0.5,0.5) becomes about (0.71,0.71).
		moveDirection += inputDirection.y * new Vector3(camBase.forwardNormal.x, 0, cam.transform.forward.z).normalized * controller.MOVE_MAX_SPEED; 
		moveDirection += inputDirection.x * new Vector3(cam.transform.right.x, 0, cam.transform.right.z).normalized * controller.MOVE_MAX_SPEED;
		
		if(controller.isGrounded){
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.MOV_ACC * Time.deltaTime);
		} else {
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.AIR_ACC * Time.deltaTime);
		}
		controller.SetMovement(currentMovement);
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
