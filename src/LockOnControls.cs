/*
 * Strafes around the LockOnTarget's current target. The character turns toward the target unless a
 * dash-facing action is under way, then keeps only its yaw. It moves along its own forward and
 * right axes before the shared MovementBase handling runs.
 */
using UnityEngine;
using Rewired;

public class LockOnControls : MovementBase {
	public Transform target;

	void Start(){
		cam = Camera.main.transform;
		controller = gameObject.GetComponent<Character>();
	}

	public override void HandleMovement(){
		
		target = gameObject.GetComponent<LockOnTarget>().currentTarget;

		if(!controller.InAction || !controller.LookTowardsDash){
			transform.LookAt(target);
		}
		
		//lock vertical rotation
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		
		//move direction
		Vector3 moveDirection;
		moveDirection = new Vector3();

		moveDirection +=  checkForward() * transform.forward; 
		moveDirection +=  checkLateral() * transform.right;
		
		controller.AddForce(moveDirection);

		base.HandleMovement();
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
