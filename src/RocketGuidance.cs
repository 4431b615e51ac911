/*
 * Drives a homing projectile. setTrajectory fixes a constant world-space velocity and facing, and
 * Start finds the object tagged Player as the target. Each frame Update adds sideways and vertical
 * speeds along the rocket's own axes to steer toward the target, then bleeds them off with
 * friction. A child DamageHitbox whose Lifetime is below 1 makes the visual model pulse and decays
 * forwardMovement. Destruction runs the base teardown and then spawns the explosion prefab where
 * the rocket is.
 */
using UnityEngine;

public class RocketGuidance : ObjectBase {
	public Transform target;
	public Transform explosion;

	public float LateralAcceleration = 5;
	public float MaxLateralSpeed = 5;
	public float ACC = 2;
	public float FRIC = 1;
	public float currentAcc = 0;

	public Vector3 movement;
	public float forwardMovement;
	public float lateralMovement;
	public float verticalMovement;
	public LayerMask ground;

	// Use this for initialization
	public override void Start () {
		target = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	public override void Update () {
		DamageHitbox hitbox = GetComponentInChildren<DamageHitbox> ();
		if (hitbox != null) {
			if (hitbox.Lifetime < 1) {
				// The horizontal scale swings between 0.6 and 1.4 while the height stays at 0.5.
				// The sine's argument, Lifetime*30*(1-Lifetime), is zero at Lifetime 0 and 1 and
				// largest near 0.5.
				float pulse = 1 + Mathf.Sin (hitbox.Lifetime * 30f * (1 - hitbox.Lifetime)) * 0.4f;
				VisualObject.localScale = new Vector3 (pulse, 0.5f, pulse);
				// Subtracting forwardMovement*dt shrinks the value in proportion to itself, and
				// the Max clamp keeps it from going negative.
				forwardMovement = Mathf.Max (forwardMovement - Time.deltaTime * forwardMovement, 0);
			}
		}

		if (target != null) {
			// The dot product measures how far the rocket sits to its own right of the target.
			// Beyond 0.3 units the sideways speed is pushed toward -MaxLateralSpeed, and it is
			// pushed the other way on the other side. Inside that band no steering is added and
			// only friction acts.
			if (Vector3.Dot (transform.right, transform.position - target.transform.position) > 0.3f) {
				lateralMovement = Mathf.Max (lateralMovement - LateralAcceleration * Time.deltaTime, -MaxLateralSpeed);
			} else if (Vector3.Dot (-transform.right, transform.position - target.transform.position) > 0.3f) {
				lateralMovement = Mathf.Min (lateralMovement + LateralAcceleration * Time.deltaTime, MaxLateralSpeed);
			}
			// The aim point is 2 units above the target along the target's up axis. The rocket
			// descends only when it is more than 1 unit above that point and no ground lies within
			// 3 units below it. It climbs when it is more than 1 unit below the point or ground is
			// within 2 units.
			if (Vector3.Dot (transform.up, transform.position - target.transform.position - target.transform.up * 2) > 1 && 
				!Physics.Raycast(transform.position, -transform.up, 3, ground)) {
				verticalMovement = Mathf.Max (verticalMovement - LateralAcceleration * Time.deltaTime, -MaxLateralSpeed);
			} else if (Vector3.Dot (-transform.up, transform.position - target.transform.position - target.transform.up * 2) > 1 ||
				Physics.Raycast(transform.position, -transform.up, 2, ground)) {
				verticalMovement = Mathf.Min (verticalMovement + LateralAcceleration * Time.deltaTime, MaxLateralSpeed);
			}
		}
		// Friction lowers the magnitude by FRIC*dt without crossing zero. For example, 0.5 with
		// FRIC 1 and dt 0.02 becomes 0.48.
		lateralMovement = Mathf.Sign(lateralMovement) * Mathf.Max (0, Mathf.Abs(lateralMovement) - FRIC * Time.deltaTime);
		verticalMovement = Mathf.Sign(verticalMovement) * Mathf.Max (0, Mathf.Abs(verticalMovement) - FRIC * Time.deltaTime);
		// movement is world-space, while the steering terms follow the rocket's current right and
		// up axes.
		transform.position += (movement + transform.right * lateralMovement + transform.up * verticalMovement) * Time.deltaTime;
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
