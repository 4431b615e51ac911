using UnityEngine;
using Rewired;

/// <summary>
/// Side-scrolling: only lateral input moves the player, along world X at up to max speed.
/// </summary>
public class SideScrollerControls : MovementBase {

	// Use this for initialization
	void Start () {
		controller = gameObject.GetComponent<Character>();
		cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	public override void HandleMovement () {
		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		//forward and backward
		moveDirection += checkLateral() * Vector3.right; 
		
		//translate towards that point
		controller.AddForce(moveDirection);
		
		if(controller.isGrounded){
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.MOV_ACC * Time.deltaTime);
		} else {
			currentMovement = Vector3.Lerp(currentMovement, moveDirection, controller.AIR_ACC * Time.deltaTime);		
		}

		base.HandleMovement();
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
