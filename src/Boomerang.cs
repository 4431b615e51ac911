/*
 * Steers a moving object first toward the player-tagged object and then back toward its Source,
 * and removes it once it comes within two units of Source. Each frame it turns toward the current
 * goal, applies friction and forward thrust to a stored velocity capped at MaxSpeed, and then
 * moves by that velocity. setTrajectory sets the starting heading and velocity.
 */
using UnityEngine;

public class Boomerang:Damager{
	public Transform target;
	public Transform explosion;
	public float currentAcc;
	public Vector3 movement;
	public float rotationSpeed=	180;
	public float rotationDecay= 180;
	public float ACC = 2;	//Acceleration
	public float FRIC = 1;	//Friction
	public float MaxSpeed = 50;
	public float homingTimer = 0.5f;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// For the first homingTimer seconds it turns toward target. After that it turns toward
		// Source every frame.
		if (homingTimer>0){
			homingTimer-=Time.deltaTime;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position-transform.position,transform.up), rotationSpeed*Time.deltaTime);
	}else{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Source.transform.position-transform.position,transform.up), rotationSpeed*Time.deltaTime);
			if (Vector3.Distance(transform.position,Source.transform.position)<2){
				Destroy(gameObject);
			}
		}
		// Friction shortens the velocity by FRIC per second without reversing it. A magnitude of 3
		// with FRIC 1 and a deltaTime of 0.5 becomes 2.5.
		movement =movement.normalized* Mathf.Max(movement.magnitude-FRIC*Time.deltaTime,0);
		movement =Vector3.ClampMagnitude(movement+transform.forward*ACC*Time.deltaTime,MaxSpeed);
		if (currentAcc>0){
		movement =Vector3.ClampMagnitude(movement+transform.forward*movement.magnitude,MaxSpeed);
		}
		transform.position += movement*Time.deltaTime;
		// The turn rate grows by rotationDecay per second, so the arc back to Source tightens over
		// time.
		rotationSpeed=rotationSpeed+rotationDecay*Time.deltaTime;
	}
	
	public override void Destruction(){
		base.Destruction();
	}
	
	public override void setTrajectory(Vector3 trajectory){
		transform.LookAt(transform.position+trajectory);
		movement = trajectory;
	}
}
