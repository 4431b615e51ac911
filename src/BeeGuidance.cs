/*
 * Flies a homing enemy by alternating two phases while it is ahead of the player on z. A loop
 * phase spins it about its local x axis and sheds speed. A homing phase turns it toward the target
 * and accelerates it. Once it is at or behind the player's z, it stops steering and keeps its last
 * velocity. setTrajectory gives the launch heading and speed, and Destruction leaves an explosion
 * behind.
 */
using UnityEngine;

public class BeeGuidance : ObjectBase {

    public float rotationSpeed = 180;
    public float rotationDecay = 180;
    public Transform target;
    public float ACC = 2;
    public float FRIC = 1;
    public float MAX_SPEED = 70;
    public Transform explosion;

    public float currentAcc = 0;
    public Vector3 movement;


    public float loopTimer = 0;
    public float LOOP_TIME = 5;

    public Quaternion loopVector;
    public float LoopSpeed;
    public Vector3 currentUp;

	// Use this for initialization
	public override void Start () {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        // Starting at 0 puts the bee in the loop phase first, for LOOP_TIME seconds.
        loopTimer = 0;
	}
	
	// Update is called once per frame
	public override void Update () {

        if (transform.position.z > Player.instance.transform.position.z)
        {
            if (loopTimer > LOOP_TIME)
            {
                // A negative timer marks the homing phase. Random.value lies in 0..1, so the timer
                // becomes -1 to -4 and the bee homes for 1 to 4 seconds before the timer climbs
                // back to 0 and it loops again.
                loopTimer = -1 - Random.value * 3;
            }
            else
                if (loopTimer >= 0)
                {
                    LoopSpeed += 200 * Time.deltaTime;
                    if(Mathf.Floor(loopTimer * 60) % 5 == 0)
                    {
                        currentUp = transform.up + transform.forward;
                    }
                    transform.rotation = transform.rotation * Quaternion.AngleAxis(190 * Time.deltaTime, Vector3.right);
                    // Speed falls by FRIC per second but never below 10, so the bee keeps moving
                    // through the loop.
                    movement = transform.forward * Mathf.Max(10, movement.magnitude - FRIC * Time.deltaTime);
                }
                else
                {
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position - transform.position, transform.up), rotationSpeed * Time.deltaTime);
                    movement = transform.forward * Mathf.Min(MAX_SPEED, movement.magnitude + ACC * Time.deltaTime);
                    // rotationSpeed is never restored, so each homing phase turns more slowly than
                    // the last until turning stops at 0.
                    rotationSpeed = Mathf.Max(0,rotationSpeed - rotationDecay * Time.deltaTime);
                   
                }
       

        loopTimer += Time.deltaTime; 
        }
        // Position advances every frame, including frames where the phase logic above is skipped.
        transform.position += movement * Time.deltaTime;
        GetComponentInChildren<Animator>().SetFloat("MovementSpeed", movement.magnitude);
	}

    public override void Destruction()
    {
        base.Destruction();
        Instantiate(explosion, transform.position, Quaternion.identity);
    }

    public void setTrajectory(Vector3 trajectory)
    {
        transform.LookAt(transform.position + trajectory);
        movement = trajectory;
        
    }
}
