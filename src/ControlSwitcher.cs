/*
 * Chooses which MovementBase in controllers is enabled each frame, by fixed index and in priority
 * order. Outside control disables all of them; otherwise the order is ladder (3), climbing (4),
 * lock-on (2), held strafe button (1) and default (0). Trigger callbacks raise the ladder and
 * climbing flags, and touching ground or leaving the trigger clears them.
 */
using UnityEngine;
using Rewired;

public class ControlSwitcher : MonoBehaviour {
	public MovementBase[] controllers;
	public LockOnTarget lockOn;
	public string Vertical = "Vertical";
	public string StrafeButton = "Shoot";
	public bool OnLadder;
	public bool Climbing;
	public float LadderTimer;
	public bool OutsideControl;

	// Use this for initialization
	void Start () {
		lockOn = gameObject.GetComponent<LockOnTarget>();
	}
	
	// Update is called once per frame
	void Update () {
		Animator anim = gameObject.GetComponentInChildren<Animator>();
		if(OutsideControl){
			DeactivateAll();
		} else if(OnLadder){
			ActivateController(3);
			if(gameObject.GetComponent<Character>().isGrounded){
				OnLadder = false;
			}
		} else if (Climbing){
			ActivateController(4);
			if(gameObject.GetComponent<Character>().isGrounded){
				Climbing = false;
			}
		} else if(lockOn != null && lockOn.targetting){
			ActivateController(2);
			anim.SetBool("PointingGun", true);
		}
		else if(Input.GetButton(StrafeButton)){
			anim.SetBool("PointingGun", true);
			ActivateController(1);
		} else {
			anim.SetBool("PointingGun", false);
			ActivateController(0);
		}
	}

	public void DeactivateAll(){
		for(int i = 0; i < controllers.Length; i++){
			controllers[i].enabled = false;
		}
	}

	/// <summary>
	/// Returns early when the wanted controller is already on, so the enable/disable pass happens
	/// only on a real switch. The camera mode change and movement reset in MovementBase.OnEnable
	/// therefore also happen only then.
	/// </summary>
	void ActivateController(int index){
		if(controllers[index].enabled){
			return;
		}
		for(int i = 0; i < controllers.Length; i++){
			if(i == index){
				controllers[i].enabled = true;
			} else {
				controllers[i].enabled = false;
			}
		}
	}

	public void OnTriggerStay(Collider Other){
		// Vertical input must stay above zero inside the trigger until more than 0.2 s has
		// accumulated, roughly a dozen frames at 60 fps, before the flag is raised.
		if(Other.tag == "Ladder" && Input.GetAxis(Vertical) > 0){
			LadderTimer += Time.deltaTime;
			if(LadderTimer > 0.2f){
				OnLadder = true;
				controllers[3].SendMessage("SetLadder", Other.transform);
				gameObject.GetComponent<Character>().climbing = true;
			}
		}

		if(Other.tag == "Climbable" && Input.GetAxis(Vertical) > 0){
			LadderTimer += Time.deltaTime;
			if(LadderTimer > 0.2f){
				Climbing = true;
				controllers[4].SendMessage("SetWall", Other.transform);
				gameObject.GetComponent<Character>().climbing = true;
			}
		}
	}

	public void OnTriggerExit(Collider Other){
		if(Other.tag == "Ladder"){
			if(OnLadder){
				// Moves the character one unit against the trigger's forward axis when it leaves
				// mid-climb.
				transform.position = transform.position - Other.transform.forward;
			}
			OnLadder = false;
			gameObject.GetComponent<Character>().climbing = false;
		}

		if(Other.tag == "Climbable"){
			if(Climbing){
				transform.position = transform.position - Other.transform.forward;
			}
			Climbing = false;
			gameObject.GetComponent<Character>().climbing = false;
		}
	}
}
