using UnityEngine;
using Rewired;

/// <summary>
/// Reads the primary and secondary fire inputs from the first Rewired player and turns them into
/// throws or gun attacks for the Character on this object.
/// </summary>
public class ShootForward : MonoBehaviour {
	public string ShootButton = "Shoot";
	public string ShootButton2 = "SecondaryFire";
	public float PreviousHold;
	public float MaxDistance = 100.0f;
	public LayerMask TargetHit;
	public float RecentlyShot;
	public Character source;

	//Rewired stuff
	private Rewired.Player p;
	public bool WaitForNewPress;

	void Awake(){
        p = ReInput.players.GetPlayer(0);
    }
	
	void Start () {
		source = gameObject.GetComponent<Character>();
	}

	public Vector3 FindTargetPoint(){
		//if we hit
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, MaxDistance, TargetHit)){
			return hit.point;
		}
		//on a miss, shoot in the direction of the camera
		return Camera.main.transform.position + Camera.main.transform.forward * MaxDistance;
	}

	// Update is called once per frame
	void Update () {
		if(!GameManager.Paused() && source.enabled){
			if(RecentlyShot > 0){
				RecentlyShot -= Time.deltaTime;
			}

			//fire gun
			if(p.GetAxis(ShootButton) > 0.5f && !WaitForNewPress){
				//if we're holding an item, throw it
				if(source.IsHolding()){
					if(gameObject.GetComponent<LockOnTarget>().targetting){
						source.Throw(gameObject.GetComponent<LockOnTarget>().currentTarget);
					} else {
						source.Throw();
					}
					WaitForNewPress = true;
				} else {
					//if we just fired, we might just want to hold down the trigger to move the pointgunnning animation
					if(!gameObject.GetComponent<Gun>().AttackInProgress() && gameObject.GetComponent<Gun>().CurrentGun.PointGun){
						// Two seconds of RecentlyShot is granted only when no attack is running
						// and the gun is a pointing gun; holding the trigger during an attack
						// leaves the timer alone.
						RecentlyShot = 2.0f;
					}
					//if we're locked on, we hit the target
					if(gameObject.GetComponent<LockOnTarget>().targetting){
						gameObject.GetComponent<Gun>().Attack(gameObject.GetComponent<LockOnTarget>().currentTarget);
					} else if (gameObject.GetComponent<LockOnTarget>().hovering){
						gameObject.GetComponent<Gun>().Attack(gameObject.GetComponent<LockOnTarget>().hoverTarget);
					} else {
						gameObject.GetComponent<Gun>().Attack((FindTargetPoint()- transform.position).normalized);
					}	
				}		
			} else if (p.GetAxis(ShootButton) < 0.5f){
				WaitForNewPress = false;
			}

			//second attack
			if(p.GetAxis(ShootButton2) > 0.5f){
				RecentlyShot = 0.0f;
				gameObject.GetComponent<Gun>().Attack(transform.forward, 1);
				// PreviousHold is read through Unity's Input rather than Rewired, so the release
				// check below compares values from two input systems.
				PreviousHold = Input.GetAxis(ShootButton2);
			}

			//on button release
			if(p.GetAxis(ShootButton2) < PreviousHold - 0.25f){
				RecentlyShot = 0.0f;
				gameObject.GetComponent<Gun>().Release();
				PreviousHold = 0.0f;
			}
		}
	}

}
