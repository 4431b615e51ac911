/*
 * Moves a projectile in a straight line at the velocity passed to setTrajectory, facing along it.
 * Start looks up the Player-tagged object, and Destruction spawns the explosion after the base
 * teardown.
 */
using UnityEngine;

public class StraightProjectile : ObjectBase {
	public Transform target;
	public Transform explosion;

	public float LateralAcceleration = 5;
	public float MaxLateralSpeed = 5;
	public float ACC = 2;
	public float FRIC = 1;

	public float currentAcc = 0;

	public Vector3 movement;
	public float forwardMovement;
	// Use this for initialization
	public override void Start () {
		target = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	public override void Update () {
		// The velocity already includes speed, so scaling by deltaTime gives a
		// frame-rate-independent step.
		transform.position += movement * Time.deltaTime;
	}

	public override void Destruction()
	{
		base.Destruction ();

        Instantiate (explosion, transform.position, Quaternion.identity);
	}
	public void setTrajectory(Vector3 trajectory)
	{
		transform.LookAt (transform.position + trajectory);
		movement = trajectory;
	}
}
