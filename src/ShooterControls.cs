using UnityEngine;
using Rewired;

/// <summary>
/// Shooter mode: body turns with the camera's horizontal view while movement is relative to facing.
/// </summary>
public class ShooterControls : MovementBase{

	// Use this for initialization
	void Start () {
		cam = Camera.main.transform;
		controller = gameObject.GetComponent<Character>();
	}

	public override void OnEnable () {
		//reset to middle
		CameraBase camBase = Camera.main.GetComponent<CameraBase>();
		// Recentering the camera on enable keeps the shooter view behind the player when the mode
		// starts.
		camBase.CenterCamera();
		
		base.OnEnable();
	}
	
	// Update is called once per frame
	public override void HandleMovement () {
		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		//turn left and right
		float turn = checkTurn();
		controller.rotationSpeed = Mathf.Clamp(controller.rotationSpeed + controller.ROT_ACC * turn,
		                                       -controller.ROT_MAX_SPEED * Mathf.Abs(turn),
		                                       controller.ROT_MAX_SPEED * Mathf.Abs(turn));
		//forward and backward
		moveDirection += checkForward() * transform.forward; 
		moveDirection += checkLateral() * transform.right;

		controller.AddForce(moveDirection);
		
		//face the way the camera is looking
		if(controller.CanAct()){
			// Facing uses only the camera's horizontal forward so the body never pitches.
			transform.LookAt(transform.position + new Vector3(Camera.main.transform.forward.x, 0, Camera.main.transform.forward.z));
		}

		base.HandleMovement();
	}

	void setCamera(Transform cam){
		this.cam = cam;
	}
}
