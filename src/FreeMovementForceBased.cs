using UnityEngine;
using Rewired;

/// <summary>
/// Camera-relative movement applied as force, turning the character toward its movement.
/// </summary>
public class FreeMovementForceBased : MovementBase {

	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<Character>();
		cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	public override void HandleMovement () {
		base.HandleMovement();
		CameraBase camBase = Camera.main.gameObject.GetComponent<CameraBase>();

		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		currentMovement = controller.WalkMovement;
		//translate our movement relative to our current point of view
		Vector2 inputDirection = new Vector2(checkLateral(), checkForward()).normalized;
		moveDirection += inputDirection.y * new Vector3(camBase.forwardNormal.x, 0, camBase.forwardNormal.z).normalized; 
		// (z, 0, -x) is the forward normal rotated 90 degrees about Y, giving the right-hand
		// direction; e.g. forward (0,0,1) gives right (1,0,0).
		moveDirection += inputDirection.x * new Vector3(camBase.forwardNormal.z, 0, -camBase.forwardNormal.x).normalized;

		controller.AddForce(moveDirection);
		
		//face the way we're moving
		if(moveDirection.magnitude > 0 && controller.CanAct()){
			controller.LookInDirection(moveDirection);
		}
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
