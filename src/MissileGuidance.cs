/*
 * Steers a missile toward the player-tagged object with a turn rate that shrinks to zero, so it
 * homes early and then flies straight. Update applies friction, switches thrust to ACC once speed
 * drops to .2 or less, adds its own speed again along its facing capped at MaxSpeed, and moves. A
 * child DamageHitbox's Lifetime drives a squash pulse during its final second.
 */
using UnityEngine;

public class MissileGuidance: ObjectBase {
	public Transform target;
	public Transform explosion;
	public float currentAcc;
	public Vector3 movement;
	public float rotationSpeed=	180;
	public float rotationDecay= 180;
	public float ACC = 2;	//Acceleration
	public float FRIC = 1;	//Friction
	public float MaxSpeed = 50;
	// Use this for initialization
	public override void Start () {
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	public override void Update () {
		DamageHitbox hitbox = GetComponentInChildren<DamageHitbox>();
		if (hitbox!=null&&hitbox.Lifetime<1){
			float scale = (1+Mathf.Sin(hitbox.Lifetime*30*(1-hitbox.Lifetime))*.4f);
			this.VisualObject.localScale = new Vector3(scale,1,scale);
		}
		if (target!=null){
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position-transform.position,transform.up), rotationSpeed*Time.deltaTime);
		}
		movement =movement.normalized* Mathf.Max(movement.magnitude-FRIC*Time.deltaTime,0);
		if (movement.magnitude<=.2f){
			// Thrust is only switched on here, once speed has fallen to .2 or less.
			currentAcc =ACC;
		}
		movement += transform.forward*currentAcc*Time.deltaTime;
		if (currentAcc>0){
			movement =Vector3.ClampMagnitude(movement+transform.forward*movement.magnitude,MaxSpeed);
		}
		transform.position += movement*Time.deltaTime;
		// The turn rate falls by rotationDecay per second and is floored at 0. With the defaults
		// of 180 and 180, turning stops after one second.
		rotationSpeed=Mathf.Max(0,rotationSpeed-rotationDecay*Time.deltaTime);
	}
	
	public override void Destruction(){
		 base.Destruction();
		// The explosion spawns after the base teardown runs.
		Instantiate(explosion,transform.position,Quaternion.identity);
	}
	
	public void setTrajectory(Vector3 trajectory){
		transform.LookAt(transform.position+trajectory);
		movement = trajectory;
	}
}
