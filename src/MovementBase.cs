using UnityEngine;
using Rewired;

/// <summary>
/// Sent to the main camera as SetMode whenever a controller is enabled.
/// </summary>
public enum CameraMode {Shooter,Locked,FOLLOW,SHOULDER,LOCKON,FIRSTPERSON,DIORAMA}

/// <summary>
/// Shared input, jump, interact and dash logic for all movement controllers; subclasses call
/// HandleMovement on the base for those.
/// </summary>
public class MovementBase : MonoBehaviour {
	public CameraMode cameraMode; 
	protected Rewired.Player p;

	public Character controller;
	public Transform cam;
	public Vector3 currentMovement = new Vector3();
	
	protected string verticalAxis = "Move Vertical";
	protected string horizontalAxis = "Move Horizontal";
	protected string turnAxis = "Aim Horizontal";
	protected string AimButton = "Aim";
	protected string LeftButton;
	protected string RightButton;
	protected string ForwardButton;
	protected string BackButton;
	protected string TurnLeftButton;
	protected string TurnRightButton;
	
	public string DashButton = "Dash";
	public string InteractButton = "Interact";
	public string InventoryButton = "Inventory";
	public string JumpButton;

	public bool aiming;
	/// <summary>
	/// Stays false if Rewired is not ready at Awake, which leaves p null for every later input
	/// call.
	/// </summary>
	private bool IsRewired;

	//UI Stuff
	public bool inDialogue;

	//for cameras
	public Vector3 FacingDirection = new Vector3();
	public Vector3 MovementDirection = new Vector3();
	public Vector3 AimingDirection = new Vector3();

	//Controls to set globally
	private float DeadZone = 0.3f;


	public AudioClip JumpSound;

	public void Awake(){
		if(ReInput.isReady){
			IsRewired = true;
		}
		if(IsRewired){
			p = ReInput.players.GetPlayer(0);
		}
	}

	void Start () {
		controller = gameObject.GetComponent<Character>();
	}

	public virtual void OnEnable(){
		// Enabling a controller also switches the camera mode and clears leftover movement from
		// the previous controller.
		Camera.main.gameObject.SendMessage("SetMode", cameraMode);
		currentMovement = new Vector3();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// inDialogue is set before HandleMovement and cleared after it, so the frame dialogue ends
		// still blocks interaction.
		if(GameManager.InDialogue){
			inDialogue = true;
		}
		if(!GameManager.Paused() && controller.enabled){
			HandleMovement();
		}
		if(!GameManager.InDialogue){
			inDialogue = false;
		}
	}

	public virtual void HandleMovement(){
		//interaction
		if(p.GetButtonDown(InteractButton) && !GameManager.Paused() && !inDialogue){
			//if we're holing something, throw it
			if(controller.IsHolding()){
				//if we're lock on then throw it to the target
				if(gameObject.GetComponent<LockOnTarget>().targetting){
					controller.Throw(gameObject.GetComponent<LockOnTarget>().currentTarget);
				} else {
					controller.Throw();
				}
			} else{
				SendMessage("Interact");
			}
		}
		
		//jump
		bool jumpHandled = false;
		if(p.GetButton(JumpButton)){
			// Jumping needs ground, coyote time left, or an active jump-force hold.
			if(controller.isGrounded || controller.CoyoteTimer > 0 || controller.JumpForceTimer > 0){
				if(controller.CanAct() && !controller.onInteractive){
					jumpHandled = true;
					//if on the ground
					if(controller.isGrounded || controller.CoyoteTimer > 0.0f){
						//only jump on the first press
						if(p.GetButtonDown(JumpButton)){
							controller.CoyoteTimer = 0;
							if(!controller.variableJumpHeight){
								controller.verticalSpeed = -controller.JumpForce;		
							} else {
								// Timer counts in 60 fps frames: with JUMP_FORCE_TIME 10 at 60 fps
								// it starts at 10, since one frame's worth is applied right away.
								controller.JumpForceTimer = controller.JUMP_FORCE_TIME + 1 - (Time.deltaTime * 60);
								controller.verticalSpeed = -controller.JumpForce * Time.deltaTime;
							}	
		
							GetComponent<AudioSource>().PlayOneShot(JumpSound);
						}
						//in the air
					} else {
						//finish removing if not yet
						if(controller.JumpForceTimer < Time.deltaTime * 60) {
							// verticalSpeed appears to be negative-up, so subtracting adds upward
							// speed.
							controller.verticalSpeed -= controller.JumpForce * (controller.JumpForceTimer / 60);
							controller.JumpForceTimer = 0f;
						} else {
							controller.JumpForceTimer -= Time.deltaTime * 60;
							controller.verticalSpeed -= controller.JumpForce * Time.deltaTime ;
						}
					}
				}	
			}
		}
		//wall jumping	
		if(!jumpHandled && p.GetButtonDown(JumpButton) && controller.againstWall){
			//translate our movement relative to our current point of view
			Vector3 wallJumpDirection = controller.wallNormal.normalized * controller.wallJumpForwardForce;
			
			//push us off the wall
			controller.SetMovement(wallJumpDirection);	
			controller.LookTowardsMovement();
			controller.SetVerticalSpeed(-controller.JumpForce * Time.deltaTime);
			//makes us jump higher, more "momentum"
			controller.JumpForceTimer = controller.JUMP_FORCE_TIME;
		}

		//let go of jump button
		if(p.GetButtonUp(JumpButton)){
			// Releasing jump ends the boost, which is what gives variable jump height.
			controller.JumpForceTimer = 0.0f;
		}
		
		//double jump
		if(!jumpHandled && p.GetButtonDown(JumpButton) && !controller.isGrounded && controller.CAN_DOUBLE_JUMP && !controller.doubleJumpUsed){    
			controller.verticalSpeed = -controller.doubleJumpForce;
			controller.doubleJumpUsed = true;
			controller.JumpForceTimer = controller.DOUBLE_JUMP_FORCE_TIME;
		}

		//newer we're on the ground, refresh double jump
		if(controller.isGrounded){
			controller.doubleJumpUsed = false;
		}

		//Basic Movement
		Vector3 moveDirection;
		moveDirection = new Vector3();
		
		//translate our movement relative to our current point of view
		CameraBase camBase = Camera.main.gameObject.GetComponent<CameraBase>();
		Vector3 distToCam = (transform.position - camBase.CameraCenter).normalized;
		
		moveDirection += checkForward() * (new Vector3(distToCam.x, 0, distToCam.z)).normalized; 
		moveDirection += checkLateral() * (new Vector3(distToCam.z, 0, -distToCam.x)).normalized;
		
		//update movement speed based on accelerations
		moveDirection = moveDirection.normalized * controller.GetCurrentAcceleration();
	
		//don't think this belongs here
		if(p.GetButtonDown(DashButton)){
			SendMessage("StartDash",moveDirection);
		}
	}
	
	///////////////////////////////////////////////////////////////////////////////
	//Checking input functions that we can override if we don't want to use Unity button axis
	//Returns a float between -1 and 1, left/right vs up/down and then rotation/pitch
	protected float checkLateral(){
		// Inputs inside the 0.3 dead zone read as zero; the button pair is used only when the axis
		// name is empty.
		if(horizontalAxis != string.Empty){
			if(Mathf.Abs(p.GetAxis(horizontalAxis)) > DeadZone){
				return p.GetAxis(horizontalAxis);
			} else {
				return 0.0f;
			}
		}
		else if(RightButton != string.Empty && LeftButton != string.Empty){
			return p.GetAxis(RightButton) - p.GetAxis(LeftButton);
		} else {
			return 0.0f;
		}
	}
	
	protected float checkForward(){
		if(verticalAxis != string.Empty){
			if(Mathf.Abs(p.GetAxis(verticalAxis)) > DeadZone){
				return p.GetAxis(verticalAxis);
			} else {
				return 0.0f;
			}
		}
		else if(BackButton != string.Empty && ForwardButton != string.Empty){
			return p.GetAxis(ForwardButton) - p.GetAxis(BackButton);
		} else {
			return 0.0f;
		}
	}
	
	/// <summary>
	/// Turn input has no dead zone, unlike lateral and forward.
	/// </summary>
	protected float checkTurn(){
		if(turnAxis != string.Empty){
			return p.GetAxis(turnAxis);
		}
		else if(TurnLeftButton != string.Empty && TurnRightButton != string.Empty){
			return p.GetAxis(TurnLeftButton) - p.GetAxis(TurnRightButton);
		} else {
			return 0.0f;
		}
	}
}
