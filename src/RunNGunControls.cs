using UnityEngine;
using Rewired;

/// <summary>
/// Tank-style controls: the turn input steers the body while forward and lateral move relative to
/// facing.
/// </summary>
public class RunNGunControls : MovementBase{

	void Start(){
		cam = Camera.main.transform;
		controller = gameObject.GetComponent<Character>();
	}

	public override void OnEnable () {
		//reset to middle
		CameraBase camBase = Camera.main.GetComponent<CameraBase>();
		camBase.CenterCamera();
		
		base.OnEnable();
	}

	public override void HandleMovement(){
		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		//turn left and right
		float turn = checkTurn();
		// Turn speed builds by ROT_ACC per frame and is capped by how far the stick is pushed, so
		// releasing it drops the cap to zero.
		controller.rotationSpeed = Mathf.Clamp(controller.rotationSpeed + controller.ROT_ACC * turn,
		                                       -controller.ROT_MAX_SPEED * Mathf.Abs(turn),
		                                       controller.ROT_MAX_SPEED * Mathf.Abs(turn));
		//forward and backward
		moveDirection += checkForward() * transform.forward; 
		moveDirection += checkLateral() * transform.right;
		
		//constrain vertical angle by converting to a -180 to 180 scale
		float eulerHeight;
		// Yaw is mapped to 180..540 so the allowed range of 270..450 is continuous, i.e. -90 to
		// +90 around world forward.
		if(controller.transform.eulerAngles.y < 180){
			eulerHeight = controller.transform.eulerAngles.y + 360;
		}else{
			eulerHeight = controller.transform.eulerAngles.y ;
		}
		//stop the player from moving if they're about to go past +90 or -90
		//negative
		if((eulerHeight + controller.rotationSpeed * Time.deltaTime) < 270){
			controller.rotationSpeed = 0;
		}
		//positive
		if((eulerHeight + controller.rotationSpeed * Time.deltaTime) > 450){
			controller.rotationSpeed = 0;
		}
		eulerHeight = Mathf.Clamp(eulerHeight, 270, 450);
		
		// Values above 360 are folded back into Unity's 0..360 range before writing the angle.
		if(eulerHeight > 360){
			eulerHeight -= 360;
		}
		
		controller.transform.eulerAngles = new Vector3(controller.transform.eulerAngles.x, eulerHeight, controller.transform.eulerAngles.z);

		// base.HandleMovement is not called, so jumping, interacting and dashing do not work in
		// this mode.
		controller.AddForce(moveDirection);
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
