/*
 * A physics-driven bomb that arms on its first collision and explodes explodeTime seconds later,
 * pulsing its visual scale while the fuse runs.
 */
using UnityEngine;

public class EnemyBomb : Damager {
	public Transform explosion;
	public Transform VisualObject;
	public float explodeTime=.6f;
	public float destructionTimer = -1;
	// Use this for initialization
	void Start () {
		
	}
	
	public override void setTrajectory(Vector3 trajectory){
		base.setTrajectory(trajectory);
		// The force uses Trajectory as stored by the base call.
		GetComponent<Rigidbody>().AddForce(Trajectory);
	}
	
	// Update is called once per frame
	void Update () {

		if (destructionTimer>0){
			// The pulse grows with elapsed fuse time. With explodeTime .6 and destructionTimer .3,
			// scale is 1+sin(2.7)*.4+.15, about 1.32.
			float scale =(1+Mathf.Sin(destructionTimer*30*(explodeTime-destructionTimer))*.4f + (explodeTime-destructionTimer)*.5f);
			VisualObject.localScale = new Vector3(scale,scale,scale);
			destructionTimer-=Time.deltaTime;
			if (destructionTimer<=0){
				Destruction();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision){
		// Every contact zeroes vertical speed, so the bomb settles instead of bouncing.
		GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x,0,GetComponent<Rigidbody>().velocity.z);
		// Only the first contact starts the fuse, since destructionTimer starts at -1.
		if (destructionTimer<0){
			destructionTimer=explodeTime;
		}
	}
	
	public override void Destruction(){
		Instantiate(explosion,transform.position,Quaternion.identity);
		Destroy(gameObject);
		base.Destruction();
	}
}
