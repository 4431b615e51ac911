/*
 * A projectile driven along the ground plane. setTrajectory flattens the launch vector to
 * horizontal while keeping its length, and Update forces that horizontal velocity every frame
 * while physics handles vertical motion. The first collision starts a fuse of explodeTime seconds,
 * after which it spawns explosion if one is set and removes itself.
 */
using UnityEngine;

public class LogProjectile : Damager {
	public Transform explosion;
	public Transform VisualObject;
	public float BounceAmt;
	public float explodeTime=.6f;
	public float destructionTimer = -1;
	// Use this for initialization
	void Start () {
		
	}
	
	public override void setTrajectory(Vector3 trajectory){
		base.setTrajectory(trajectory);
		// Flattening keeps the length: (3,4,0) becomes (5,0,0).
		GetComponent<Rigidbody>().AddForce(new Vector3(trajectory.x,0,trajectory.z).normalized*trajectory.magnitude);
		Trajectory =  new Vector3(trajectory.x,0,trajectory.z).normalized*trajectory.magnitude;
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody>().velocity = new Vector3(Trajectory.x,GetComponent<Rigidbody>().velocity.y,Trajectory.z);
		if (destructionTimer>0){
			float scale =1;
			// The visual pulse starts only in the last half second.
			if (destructionTimer<.5f){
				scale= (1+Mathf.Sin(destructionTimer*30*(explodeTime-destructionTimer))*.4f + (explodeTime-destructionTimer)*.2f);
			}
			VisualObject.localScale = new Vector3(scale,scale,scale);
			destructionTimer-=Time.deltaTime;
			if (destructionTimer<=0){
				Destruction();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision){
		// Each contact pushes against the current vertical speed, scaled by 100.
		GetComponent<Rigidbody>().AddForce(new Vector3(0,-GetComponent<Rigidbody>().velocity.y*100,0));
		if (destructionTimer<0){
			destructionTimer=explodeTime;
		}
	}
	
	public override void Destruction(){
		if (explosion!=null){
		Instantiate(explosion,transform.position,Quaternion.identity);
		}
		Destroy(gameObject);
		base.Destruction();
	}
}
